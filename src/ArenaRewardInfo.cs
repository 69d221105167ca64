/*
 * Holds one arena reward band, minRank to maxRank, and turns its award string into RewardData
 * entries when SetData is called.
 */
using System.Collections.Generic;

/// <summary>
/// 竞技场排名奖励（Data/arenaRankAward）
/// </summary>
public class ArenaRewardInfo
{
    public int id;
    public int minRank;
    public int maxRank;
    //奖励：类型,id,数量$类型,id,数量
    public string award = string.Empty;
    public List<RewardData> rewardList = new List<RewardData>();

    public void SetData()
    {
        RewardDataGroup group = new RewardDataGroup();
        group.SetRewardList(award);
        rewardList = group.rewardList;
    }
}
