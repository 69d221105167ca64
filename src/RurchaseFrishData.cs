/*
 * Flags, price and reward list that PurchaseFristItemGroup reads to draw the first-purchase
 * activity.
 */
using System.Collections.Generic;
using UnityEngine;

public class RurchaseFrishData
{
    public  bool isGet;

    public bool isFinish;

    public short dim;

    public List<RewardData> rewardList = new List<RewardData>();
}
