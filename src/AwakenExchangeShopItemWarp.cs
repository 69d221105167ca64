/// <summary>
/// 觉醒挑战兑换商店的一件商品
/// </summary>
public class AwakenExchangeShopItemWarp
{
    public int goodsId;
    public int itemId;          //兑换得到的道具
    public int itemNum;
    public int needItemId;      //消耗的兑换道具
    public int needItemNum;
    public byte remainTimes;    //剩余兑换次数
}
