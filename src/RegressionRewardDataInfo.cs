/*
 * One day's rewards with a claim flag; IsNewClaim is true only when gotReward is exactly 1.
 */
using System.Collections.Generic;

public class RegressionRewardDataInfo
{
    public int day;

    public byte gotReward;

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
