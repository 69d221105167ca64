/*
 * Holds one reward tier: an id, a price, a claim-state byte and the rewards added through
 * AddReward, with IsNewClaim true only when that state is 1.
 */
using System.Collections.Generic;

/// <summary>
/// 一档活动奖励 (等级、建筑、关卡星数、竞技场排名...)
/// </summary>
public class ActivityRewardData
{
    public ushort id;
    public ushort price;
    /// <summary>1:可以领取 2:已领取 0:未满足条件</summary>
    public byte gotReward;
    public List<RewardData> rewardList = new List<RewardData>();

    public void AddReward(RewardData data)
    {
        rewardList.Add(data);
    }

    /// <summary>可以领取</summary>
    public bool IsNewClaim
    {
        get { return gotReward == 1; }
    }
}
