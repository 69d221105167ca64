/// <summary>
/// 一种船长招募方式的价格 (typeIndex 0基础 1中级 2高级 3特殊)
/// </summary>
public class CaptainRecruitCostData
{
    public byte typeIndex;
    public int costGold;
    public ushort oneCostDiamond;
    public ushort tenCostDiamond;
}
