/// <summary>
/// 联盟岛等级信息（Data/lianmengIslandLvUp）
/// </summary>
public class CrossNationIslandInfo
{
    public int level;
    //每小时石油产量
    public int oilOutput;
}
