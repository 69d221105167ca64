/*
 * Represents one medal the player has, with an id and a level. Static data is looked up in
 * MedalPool, and wear, unlock and exchange status are read from MedalController,
 * CurrencyController and the player on every access. The combat property is computed from base
 * values plus per-level bonuses and cached in fightProperty. ResetFightProperty drops the cache so
 * the next GetFightProperty recomputes; without it, stale values are returned after data changes.
 * GetBookFightProperty gives the separate map-display values, uncached.
 */
using System.Collections.Generic;

/// <summary>
/// 勋章数据
/// </summary>
public class Medals
{
    //勋章的ID
    public ushort id;

    //勋章等级
    public byte level;

    //勋章静态信息
    public MedalInfo medalInfo
    {
        // Fetched from MedalPool on each access.
        get { return MedalPool.GetMedalInfo(id); }
    }

    //是否穿戴勋章
    public bool IsWearingMedal
    {
        get
        {
            // True when any wearing slot holds this id; the slots are scanned on each access.
            var list = medalController.GetWearingMedalsList();
            foreach (var item in list)
            {
                if (item.wearingMedalId == id)
                {
                    return true;
                }
            }

            return false;
        }
    }

    //是否是已解锁勋章
    public bool IsUnlockMedal
    {
        get
        {
            // True when this id is in the lit medal list.
            var list = medalController.GetLightMedalsList();
            foreach (var item in list)
            {
                if (id == item.id)
                {
                    return true;
                }
            }

            return false;
        }
    }

    //兑换解锁条件
    public bool IsLightEnabled
    {
        get
        {
            // Condition types and amounts are parallel lists. Type 1 needs a player level of at
            // least the amount, type 2 needs a military rank of at least the amount, and other
            // types are not checked. Example: type 1 with amount 30 and player level 25 returns
            // false.
            List<int> changeConditionTypeList = medalInfo.GetBuyConditionList();
            List<int> changeConditionNumList = medalInfo.GetBuyConditionNumList();
            for (int i = 0; i < changeConditionTypeList.Count; i++)
            {
                if (changeConditionTypeList[i] == 1)
                {
                    if (changeConditionNumList[i] > GameManager.GetInstance().GetPlayer().level)
                    {
                        return false;
                    }
                }
                else if (changeConditionTypeList[i] == 2)
                {
                    if (changeConditionNumList[i] > GameManager.GetInstance().GetPlayer().playerMilitaryRank)
                    {
                        return false;
                    }
                }
            }

            //拥有的兑换道具数量
            int ownCurrencyNum = currencyController.GetCurrencyAmount((Currency.CURRENCY_TYPE)medalInfo.exchangeNeedCurrencyIds);
            //兑换道具不足时，不点亮
            if (medalInfo.exchangeNeedCurrencyNums > ownCurrencyNum)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 根据属性id获得该勋章当前等级时拥有的勋章基本属性的该属性的属性值
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetLevelBasePropById(byte id)
    {
        // Only properties present in the medal's base dictionary return a value, taken from the
        // cached combat property and truncated to int.
        if (medalInfo.GetBasePropertyDic().ContainsKey(id))
        {
            switch ((FightPropertyType)id)
            {
                case FightPropertyType.atk:
                    return (int)GetFightProperty().atk;
                case FightPropertyType.healthVolume:
                    return (int)GetFightProperty().hpVolume;
                case FightPropertyType.crit:
                    return (int)GetFightProperty().crit;
                case FightPropertyType.dodge:
                    return (int)GetFightProperty().dodge;
                case FightPropertyType.hit:
                    return (int)GetFightProperty().hit;
                case FightPropertyType.resistCrit:
                    return (int)GetFightProperty().resistCrit;
            }
        }

        return 0;
    }

    /// <summary>
    /// Null means not yet calculated; CalculateProperty fills it.
    /// </summary>
    private FightProperty fightProperty;

    //重置勋章属性
    public void ResetFightProperty()
    {
        fightProperty = null;
    }

    //获得成就属性
    public FightProperty GetFightProperty()
    {
        // The first call, or the first after ResetFightProperty, runs CalculateProperty.
        if (fightProperty == null)
        {
            CalculateProperty();
        }
        return fightProperty;
    }

    /// <summary>
    /// 计算勋章社稷属性
    /// </summary>
    public void CalculateProperty()
    {
        // A fresh object replaces any earlier result, so properties absent from the base
        // dictionary stay at their defaults.
        fightProperty = new FightProperty();

        //根据品质和等级匹配基础属性
        foreach (byte key in medalInfo.GetBasePropertyDic().Keys)
        {
            float promoteProp = 0;

            // Level 0 adds no bonus. Level 3 sums the upgrade rows for levels 1, 2 and 3 of this
            // quality, skipping missing rows. Example: base attack 50 with row bonuses 10, 12 and
            // 15 gives 87.
            if (level - 1 >= 0)
            {
                for (int i = 0; i < level; i++)
                {
                    MedalLvUpInfo mlvInfo = MedalPool.GetMedalLvUpInfo(medalInfo.medalQuality, (byte)(i + 1));
                    if (mlvInfo != null)
                        promoteProp += mlvInfo.GetPropById(key);
                }
            }

            // Keys outside the six handled types are left at their default.
            switch ((FightPropertyType)key)
            {
                case FightPropertyType.atk:
                    fightProperty.atk = medalInfo.GetBasePropertyDic()[key] + promoteProp;
                    break;
                case FightPropertyType.healthVolume:
                    fightProperty.hpVolume = medalInfo.GetBasePropertyDic()[key] + promoteProp;
                    break;
                case FightPropertyType.crit:
                    fightProperty.crit = medalInfo.GetBasePropertyDic()[key] + promoteProp;
                    break;
                case FightPropertyType.dodge:
                    fightProperty.dodge = medalInfo.GetBasePropertyDic()[key] + promoteProp;
                    break;
                case FightPropertyType.hit:
                    fightProperty.hit = medalInfo.GetBasePropertyDic()[key] + promoteProp;
                    break;
                case FightPropertyType.resistCrit:
                    fightProperty.resistCrit = medalInfo.GetBasePropertyDic()[key] + promoteProp;
                    break;
            }
        }
    }

    /// <summary>
    /// 获得属性大厅的显示属性
    /// </summary>
    public FightProperty GetBookFightProperty()
    {
        // Copies map-property values directly, with no level bonus, into a new object on each
        // call.
        FightProperty mapProp = new FightProperty();

        foreach (var key in medalInfo.GetMapPropertyDic().Keys)
        {
            switch ((FightPropertyType)key)
            {
                case FightPropertyType.atk:
                    mapProp.atk = medalInfo.GetMapPropertyDic()[key];
                    break;
                case FightPropertyType.healthVolume:
                    mapProp.hpVolume = medalInfo.GetMapPropertyDic()[key];
                    break;
                case FightPropertyType.crit:
                    mapProp.crit = medalInfo.GetMapPropertyDic()[key];
                    break;
                case FightPropertyType.dodge:
                    mapProp.dodge = medalInfo.GetMapPropertyDic()[key];
                    break;
                case FightPropertyType.hit:
                    mapProp.hit = medalInfo.GetMapPropertyDic()[key];
                    break;
                case FightPropertyType.resistCrit:
                    mapProp.resistCrit = medalInfo.GetMapPropertyDic()[key];
                    break;
            }
        }

        return mapProp;
    }

    /// <summary>
    /// Both controllers are fetched from the player on each access.
    /// </summary>
    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }

    private CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }
}
