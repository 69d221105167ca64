/// <summary>
/// 一项在线奖励 (LineRewardInfo.award)
/// </summary>
public class rewarData
{
    public byte rewardType;
    public ushort rewardId;
    public int rewardCount;
}
