/*
 * Holds one row of rank rewards. SetAwardItems parses the award string through RewardDataGroup and
 * replaces awardItemList, so it must be called after award is loaded.
 */
using System.Collections.Generic;

/// <summary>
/// 排名奖励（Data/lianmengzhanPersonalReward）
/// </summary>
public class ClimbingRankAwardInfo
{
    public int id;
    //排名名称
    public string laoWang = string.Empty;
    //奖励：类型,id,数量$类型,id,数量
    public string award = string.Empty;
    public List<RewardData> awardItemList = new List<RewardData>();

    public void SetAwardItems()
    {
        RewardDataGroup group = new RewardDataGroup();
        group.SetRewardList(award);
        // Replaces the list instead of adding to it, so calling this again does not duplicate
        // items.
        awardItemList = group.rewardList;
    }
}
