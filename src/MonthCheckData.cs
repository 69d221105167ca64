/*
 * Holds one monthly check-in slot: its reward, VIP level and checked flag.
 */
using UnityEngine;

public class MonthCheckData
{
    public RewardData rewardData;

    public byte VipLv;

    public bool IsCheck;
}
