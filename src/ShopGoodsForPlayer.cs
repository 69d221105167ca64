/// <summary>
/// 玩家商店/商城中的一个商品
/// </summary>
public class ShopGoodsForPlayer
{
    /// <summary>
    /// The same id is looked up in both ShopGoodsPool tables, depending on Type.
    /// </summary>
    public int id;
    /// <summary>1:商城 2:商店</summary>
    public byte Type = 1;
    public byte shopType;
    public byte Pos;
    public int goodsNum;
    /// <summary>剩余可购买次数</summary>
    public int buyTimes;
    /// <summary>已购买</summary>
    public bool IsBuy;

    public MallGoodsInfo mallGoodInfo
    {
        get { return ShopGoodsPool.GetMallInfo(id); }
    }

    public ShopGoodsInfo shopGoodInfo
    {
        get { return ShopGoodsPool.GetShopInfo(id); }
    }

    public RewardData GetRewardData()
    {
        RewardData data = new RewardData();
        // Mall goods (Type 1) are always item rewards, with id and count from the mall row. Shop
        // goods take type and id from the shop row but the count from goodsNum. A missing row
        // leaves its fields at their defaults.
        if (Type == 1)
        {
            MallGoodsInfo info = mallGoodInfo;
            data.rewardType = (byte)RewardType.ITEM;
            if (info != null)
            {
                data.rewardId = (ushort)info.goodIds;
                data.rewardCount = info.goodNums;
            }
        }
        else
        {
            ShopGoodsInfo info = shopGoodInfo;
            if (info != null)
            {
                data.rewardType = (byte)info.typeID;
                data.rewardId = (ushort)info.goodIds;
            }
            data.rewardCount = goodsNum;
        }
        return data;
    }
}
