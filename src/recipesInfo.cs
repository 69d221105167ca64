using System.Collections.Generic;

/// <summary>
/// 战舰部件升级配方 (a row of Data/recipes: unit id and level)
/// </summary>
public class recipesInfo
{
    public int id;
    public int level;
    public string upLevelNeedCurrencyTypeIds;
    public string upLevelNeedCurrencyNums;
    /// <summary>需要的材料道具id, $分隔</summary>
    public string needElementId;
    public string needElementNum;
    /// <summary>升级时间(秒)</summary>
    public int upLevelNeedTime;
    public List<Currency> CurrencyList = new List<Currency>();
    public List<int> IDs = new List<int>();
    public List<int> Nums = new List<int>();
}
