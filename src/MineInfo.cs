/// <summary>
/// 产矿建筑表 (Data/mineBuilding) 的一行
/// </summary>
public class MineInfo : ConstructionInfo
{
    //每小时产量
    public int outPut;
    //最大存储
    public int maxCapacity;
}
