/*
 * Data holder for one fight: win flag, fight count, and a reward list that GetRewardItemList
 * returns by reference.
 */
using System.Collections.Generic;

/// <summary>
/// 一次扫荡/战斗的结果：第几次、胜负、奖励
/// </summary>
public class FightResult
{
    public bool isWin;
    public int FightTimes;
    private List<RewardData> rewardItemList = new List<RewardData>();

    public void AddReward(RewardData data)
    {
        rewardItemList.Add(data);
    }

    public List<RewardData> GetRewardItemList()
    {
        return rewardItemList;
    }
}
