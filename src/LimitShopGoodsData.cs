/// <summary>
/// One discounted shop good; rewardData builds a new RewardData from id, type and goodsCount on
/// each read, narrowing id to ushort.
/// </summary>
public class LimitShopGoodsData
{
    public int id;
    public RewardType type;
    public int goodsCount;
    public int orgPrice;
    public int price;
    public int limitCount;

    public RewardData rewardData
    {
        get
        {
            return new RewardData(){ rewardId = (ushort)id, rewardType = (byte)type, rewardCount = goodsCount };
        }
    }
}
