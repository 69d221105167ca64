/*
 * Holds one fund's reply data: unlock VIP level, price, paid flag, type, allDim and its reward
 * groups. The groups are looked up by id when a claim reply arrives.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 基金活动数据
/// </summary>
public class FundData
{

    /// <summary>
    /// 根据vip等级解锁的类型
    /// </summary>
    public byte vipLevel;
    /// <summary>
    /// 充值金额
    /// </summary>
    public int money;
    /// <summary>
    /// 是否充值
    /// </summary>
    public bool isPay;
    /// <summary>
    /// 类型
    /// </summary>
    public ActivityType type;

    public int allDim;

    public List<RewardDataGroup> rewardDataGroupList = new List<RewardDataGroup>();


    /// <summary>
    /// Linear search by id; returns null when no group matches.
    /// </summary>
    public RewardDataGroup GetFundLevelData(short rewardId)
    {
        foreach (RewardDataGroup item in rewardDataGroupList)
        {
            if (item.id == rewardId)
            {
                return item;
            }
        }
        return null;
    }

    public int GetAllDim()
    {
        return allDim;
    }
}
