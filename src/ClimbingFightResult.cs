/*
 * Holds the outcome of one tower fight, which ClimbingFightBalancePanel reads; rewardList starts
 * empty.
 */
using System.Collections.Generic;

/// <summary>
/// 爬塔战斗结果
/// </summary>
public class ClimbingFightResult
{
    public bool isWin;
    public byte stars;
    //是否通关塔顶
    public bool isTowerTop;
    public List<RewardData> rewardList = new List<RewardData>();
}
