using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries a factory fight outcome: a win flag, a fight count, and rewards added one at a time
/// through AddReward.
/// </summary>
public class FactoryFightResult
{
    public bool isWin;
    public int FightTimes;
    private List<RewardData> rewardItemList = new List<RewardData>();

    public void AddReward(RewardData data)
    {
        rewardItemList.Add(data);
    }

    /// <summary>
    /// Returns the stored list itself, so callers see later additions.
    /// </summary>
    public List<RewardData> GetRewardItemList()
    {
        return rewardItemList;
    }
}
