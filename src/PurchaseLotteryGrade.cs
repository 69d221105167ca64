/*
 * One lottery spend tier: its money, remaining draw counts and the rewards for its slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseLotteryGrade
{
    public int money;
    public byte lastCount;
    public byte lastGetCount;
    public List<PurchaseLotteryData> purchaseLotteryDataList = new List<PurchaseLotteryData>();

    /// <summary>
    /// Claimable exactly when lastCount is above zero.
    /// </summary>
    public bool IsCanClaim()
    {
        if(lastCount > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first entry with that pos, or null.
    /// </summary>
    public PurchaseLotteryData GetPurchaseLotteryData(byte pos)
    {
        foreach(PurchaseLotteryData data in purchaseLotteryDataList)
        {
            if(data.pos == pos)
            {
                return data;
            }
        }

        return null;
    }
}
