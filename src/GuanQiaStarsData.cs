/// <summary>
/// 关卡星数活动的一档奖励
/// </summary>
public class GuanQiaStarsData : ActivityRewardData
{
    /// <summary>需要的星数</summary>
    public ushort rewardStar;
}
