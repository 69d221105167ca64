/// <summary>
/// 公会贡献表（Data/contribution）
/// </summary>
public class ContributionInfo
{
    public int id;
    //货币类型
    public int type;
    //第几次贡献
    public int time;
    //本次贡献消耗
    public int cost;
}
