/*
 * Plain data for a goods card: today's claim flag, day count, price, reward list and VIP rank.
 */
using System.Collections.Generic;

public class GoodsCardData
{
    public bool isGetGoodsYueKaToday;
    public short goodsYueKaDay;
    public float goodsYueKaPrice;
    public List<RewardData> goodsYuekaRewardList = new List<RewardData>();
    public byte vipRank;
   
}
