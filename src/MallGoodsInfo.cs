using System.Collections.Generic;

/// <summary>
/// 商城商品 (a row of Data/mallGoods)
/// </summary>
public class MallGoodsInfo : BackpackInfo
{
    /// <summary>商品对应的道具id</summary>
    public int goodIds;
    public int goodNums;
    public int currencyTypeId;
    public int normalBuyPrice;
    /// <summary>限购类型, $分隔 (1:不限购 4:每日限购)</summary>
    public string buyLimits;
    public string buyLimitValues;
    public List<int> BuyLimit = new List<int>();
    public List<int> BuyLimitNums = new List<int>();
}
