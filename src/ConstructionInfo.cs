/*
 * Holds the configured data for one building level, plus helpers that derive the upgrade cost list
 * and the institute-adjusted upgrade time. Cost types and amounts are stored as two strings, which
 * Currency.GetCurrencyListByString combines into one list.
 */
using System;
using System.Collections.Generic;

public class ConstructionInfo
{
    public int id;
    public string name;
    public int type;
    public string description = String.Empty;
    public int level;
    /// <summary>
    /// Becomes the building's infoId when an upgrade finishes; ConstructionController.CheckLvUp
    /// treats 0 as no further level.
    /// </summary>
    public int nextLevelId;
    public int health;
    public string upLevelNeedTypeIds;
    public string upLevelNeedLevels;
    public int upLevelNeedPlayerLevel;
    public int upLevelNeedTime;
    public string upLevelNeedCurrencyTypeIds;
    public string upLevelNeedCurrencyNums;
    public int publicIntDamageMinPercentage;
    public int publicIntDamageMaxPercentage;
    public int canGetHonour;
    public int upLevelAtOnceNeedDiamond;


    /// <summary>
    /// Parallel to NeedBuildingLv by index; ConstructionController.CheckLvUpByLevel reads only
    /// index 0 of each.
    /// </summary>
    public List<int> NeedBuildingIDs = new List<int>();//前置建筑ID拆分
    public List<int> NeedBuildingLv = new List<int>();//前置建筑等级拆分

	public ConstructionInfo()
	{
		
	}
    /// <summary>
    /// 获取升级所需的货币数据
    /// </summary>
    /// <returns></returns>
    public List<Currency> GetUpLevelNeedCurrencyList()
    {
        return Currency.GetCurrencyListByString(this.upLevelNeedCurrencyTypeIds, this.upLevelNeedCurrencyNums);
    }
    private InstituteController instituteController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
        }
    }
    //加减速过后的升级时间
    public int GetPlusedUpLevelNeedTime()
    {
        // Subtracts max(time*a, 1) when the institute bonus a > 0: 600 with a 0.1 gives 540, and
        // 600 with a 0.001 gives 599.
        float a = instituteController.GetBuildingTimePlus();
        int value = upLevelNeedTime;
        if (a > 0)
        {
            value -= (int)(upLevelNeedTime * a > 1 ? upLevelNeedTime * a : 1);
        }
        return value;
    }

}
