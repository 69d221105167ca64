/*
 * One day of the seven-day activity: a normal reward list with its claim flag, and a purchasable
 * reward priced at buyDim with its own flag. IsNewClaim checks only the normal claim.
 */
using System.Collections.Generic;

public class SevenDayRewardData
{
    //特殊的充值奖励
    public RewardData buyRewardData;

    public short buyDim;

    public int day;

    //是否已领取 1:可以领取. 2:已领取.0:没有满足领取条件.
    public byte gotReward;

    //是否已领取折扣奖励 1:可以领取. 2:已领取.0:没有满足.
    public byte buyReward;

    public List<RewardData> rewardList = new List<RewardData>();

    public bool IsNewClaim()
    {
        if (gotReward == 1)
        {
            return true;
        }
        return false;
    }
}
