/// <summary>
/// 宝箱说明: 宝箱可开出的奖励 (a row of Data/cartonAward)
/// </summary>
public class BoxExplainInfo
{
    public int id;
    /// <summary>宝箱类型 1金 2银 3铜</summary>
    public byte type;
    public byte rewardType;
    public ushort rewardId;
    public int rewardCount;
    public string explain;
}
