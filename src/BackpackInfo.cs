/*
 * One row of the item table: display data, item type and page, use effect, sell price, compose
 * costs and drop stages.
 */
using System.Collections.Generic;

/// <summary>
/// 道具信息 (a row of Data/item)
/// </summary>
public class BackpackInfo
{
    public int id;
    public string name;
    public string icon;
    public int quality;
    /// <summary>道具描述</summary>
    public string description;
    /// <summary>获取途径</summary>
    public string getDescription;
    /// <summary>
    /// BackpackDataFactory chooses the data class from typeId, while clientTypeId names the
    /// backpack page the item belongs to.
    /// </summary>
    public PropType typeId;
    public BackPackDataType clientTypeId;
    /// <summary>效果值(经验书经验、战舰id、技能id...)</summary>
    public int effect;
    /// <summary>1:可使用</summary>
    public int use;
    public int sellCurrencyNum;
    /// <summary>开启需要的道具(钥匙)</summary>
    public int needItemId;
    public int composeGoldNum;
    public string composeGoodsIds;
    public string composeGoodsNums;
    public List<int> composeGoodsIdList = new List<int>();
    public List<int> composeGoodsNumList = new List<int>();
    /// <summary>掉落关卡, $分隔</summary>
    public string guankaId;
    public List<int> GuankaIds = new List<int>();
}
