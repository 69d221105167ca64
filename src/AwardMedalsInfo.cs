/// <summary>
/// 奖章宝箱表 (Data/shouxun) 的一行
/// </summary>
public class AwardMedalsInfo
{
    public int id;
    //获得的声望
    public int awardPrestige;
}
