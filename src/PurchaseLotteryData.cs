/*
 * Pairs a lottery slot position with the reward that slot holds.
 */
using UnityEngine;

public class PurchaseLotteryData
{
    public byte pos;
    public RewardData rewardData = new RewardData();
}
