using System.Collections.Generic;

/// <summary>
/// 商店商品 (a row of Data/shopGoods): a reward sold in several pack sizes
/// </summary>
public class ShopGoodsInfo : BackpackInfo
{
    public RewardType typeID;
    public int goodIds;
    public int currencyTypeId;
    /// <summary>可出售的数量, $分隔</summary>
    public string goodsNums;
    /// <summary>对应数量的价格, $分隔</summary>
    public string buyNeedCurrencyNums;
    public List<int> GoodsNum_List = new List<int>();
    public List<int> CurrencyNum_list = new List<int>();

    /// <summary>购买num个的价格</summary>
    public int GetCurrencyNums(int num)
    {
        int index = GoodsNum_List.IndexOf(num);
        if (index < 0 || index >= CurrencyNum_list.Count)
            return CurrencyNum_list.Count > 0 ? CurrencyNum_list[0] * num : 0;
        return CurrencyNum_list[index];
    }
}
