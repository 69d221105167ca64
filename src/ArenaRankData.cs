/// <summary>
/// 竞技场排名活动的一档奖励
/// </summary>
public class ArenaRankData : ActivityRewardData
{
    //需要达到的排名
    public ushort rewardRank;
}
