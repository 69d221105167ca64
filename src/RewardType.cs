/// <summary>
/// 奖励类型 (RewardData.rewardType)
/// </summary>
public enum RewardType : byte
{
    CURRENCY = 1,
    SAILOR = 2,
    ITEM = 3,
    WARSHIP = 4,
    CAPTAIN = 5,
    VIP = 6,
}
