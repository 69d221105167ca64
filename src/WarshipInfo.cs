/*
 * WarshipInfo holds one warship's configuration as public fields: model names, equipment config
 * IDs, prices, repair costs, awakening data and combat stats. Per-unit-type counts live in a
 * private list. That list is reached through a getter and a setter, and through lookups that scan
 * it in order and take the first match. SetFightProperty installs the combat stats and then
 * overrides two of them. The sprite-name methods map nationality and ship type to icon names. The
 * nation icons also depend on AccountControl's static examine-mode flag and, for Germany, on the
 * account's area type.
 */
using System.Collections.Generic;

public class WarshipInfo
{
    public string sModel = string.Empty;                // 战船模型预设名    
    public FightProperty fightProperty;                 // 战船属性
    public int id;                                      // 战船ID
    public string chineseName;                          // 战船类型名
    public int ingroup;                                 // 战船列属，1 - 3列
    /// <summary>
    /// Stored as a byte and cast to NationType by both country sprite methods; a value with no
    /// matching case gives an empty sprite name.
    /// </summary>
    public byte nationality;                            // 国籍名
    public int lv;                                      // 战船等级
    public int maxLevel;                                // 战船最大等级
    /// <summary>
    /// Already typed as WarshipType, so the cast in the ship-type sprite methods changes nothing.
    /// </summary>
    public WarshipType typeId;                          // 战船类型
    public int weight;                                  // 重量
    public int cc;                                      // 成本
    public int bulletWeight;                            // 炮弹重量
    public int mainTurretNum;                           // 首炮数量
    public int mainGunId;                               // 主炮炮塔配置ID
    public int assistGunId;                             // 副炮炮塔配置ID
    public int isolationRoomId;                         // 隔水舱配置ID
    public int mainArmorId;                             // 主装甲配置ID
    public int waterArmorId;                            // 水下装甲配置ID
    public int deckId;                                  // 甲板装甲配置ID
    public int commanderTowerId;                        // 指挥塔配置ID
    public int boilerId;                                // 锅炉配置ID
    public int steamTurbineId;                          // 水蒸汽涡轮配置ID
    public int radarId;                                 // 雷达配置ID
    public int rangeFinderId;                           // 测距仪配置ID
    public int fireCommandAnalyzerId;                   // 射击指挥仪配置ID
    public int radarInterferenceId;                     // 雷达干扰仪配置ID
    public string icon;                                 // al_战船图标路径
    public string model;                                // al_战船模型预设名
    public string aircraftModel;                        // al_航母单位模型预设名
    public string explain;                              // 描述
    public int buyNeedGold;                             // 购买需要金币数量
    public int buyNeedDiamond;                          // 购买需要钻石数量
    public int sellReceiveGold;                         // 出售获得金币数量
    public int isCanBeSold;                             // 是否可被出售   0：不可以   1：可以
    public string buyNeedCurrencyTypeIds;               // 购买需要的货币类型Id, 格式:1、2、3
    public string buyNeedCurrencyNums;                  // 购买需要的货币数量,格式: 1000、20、50
    public List<Currency> buyNeedCurrencyList;          // 玩家购买时需要的所有货币
    public int needCostValue;                           // 玩家编队所占CV值
    public int repairNeedGold;                          // 碎片修理时需要金币
    public int reformSpecialProperty;                   // 改装属性类型:1、伤害值 2、生命值
    public string reformName;                           // 改装属性名称
    public int refromLv;                                // 改装等级，小于22属于浅度改装, 大于22属于深度改装
    public int durability;                              // 耐久度
    public int repairAtOnceNeedDiamond;                 // 立即修理需要的钻石数量
    public int repairNeedTime;                          // 修理船只需要的时间(单位：分钟)
    public string repairNeedCurrencyTypeIds;            // 修理战船需要的货币类型,格式：1、2、3
    public string repairNeedCurrencyNums;               // 修理战船需要的货币数量，格式：1000、20、50
    public List<Currency> RepairNeedCurrencyList; 
    public int baseCombat;                              // 基础战力
    public int allCombat;                               // 总战力
    public int fightLevel;                              // 巡洋区域当前难度
    public int enemyCaptain;                           // 将领章节以及关卡
    public string mainTurretNums;                       // 主炮炮塔数量可配置
    public int spellLevel;                              //战船需要的法术练度
    public int spell;                                   //战船自带技能
    public int cvCarryAtkPercent;                       //(航母被鱼雷击中，挂载机的血量所扣掉的血量) 游戏时使用的数据
    public string noteOne;                              //购买时老船转化的名称
    public string noteTwo;

    public string warshipGhostIds;                      //等价船
    /// <summary>
    /// Starts as an empty list rather than null, so callers can add to or iterate over it at once;
    /// nothing in this class fills it from warshipGhostIds.
    /// </summary>
    public List<int> warshipGhostIdLists = new List<int>();

    public string awakeNeedItemId;                      //划分觉醒所需要道具的Id
    public string awakeNeedItemNum;                     //觉醒所需要道具Id为awakeNeedItemId的Num数量
    public string awakeNeedGold;                        //觉醒所需要金币的数量
    /// <summary>
    /// Starts empty, so GetAwakenInfoByLevel returns null for every level until entries are added.
    /// </summary>
    public List<WarShipAwakenInfo> awakenInfoList = new List<WarShipAwakenInfo>();

    
    public string openSpellId;                          //改造时改为解锁白装后的属性;
    public string addAttack;                            //增加属性
    public string addHp;                                              
                           

    /// <summary>
    /// Keeps EnemyOne unless something assigns another filter type.
    /// </summary>
    public TargetFilterType           targetFilterType = TargetFilterType.EnemyOne;//各个类型战舰的默认寻址类型
    
    // ============================================================ UnitOfWarshipInfo
    List<UnitOfWarshipInfo> unitOfWarshipInfo = new List<UnitOfWarshipInfo>();

    /// <summary>
    /// Returns the stored list itself, not a copy, so anything a caller adds or removes changes
    /// what the lookups below see.
    /// </summary>
    public List<UnitOfWarshipInfo> GetUnitOfWarshipInfo()
    {
        return unitOfWarshipInfo;
    }

    /// <summary>
    /// Only the reference is kept; passing null would make GetUnitOfWarshipInfoByType and
    /// GetUnitCount throw when their foreach starts.
    /// </summary>
    public void SetUnitOfWarshipInfo(List<UnitOfWarshipInfo> unitOfWarshipInfo)
    {
        this.unitOfWarshipInfo = unitOfWarshipInfo;
    }

    /// <summary>
    /// A linear scan that stops at the first entry of the requested type; with duplicate types the
    /// later ones are never returned, and no match gives null.
    /// </summary>
    public UnitOfWarshipInfo GetUnitOfWarshipInfoByType(UnitType unitType)
    {
        foreach (var item in unitOfWarshipInfo)
        {
            if (item.type == unitType)
            {      
                return item;
               } 
        }

        return null;
    }

    /// <summary>
    /// Stores the given stats, then changes two of their values, so the result differs from what
    /// was passed in.
    /// </summary>
    public void SetFightProperty(FightProperty pro)
    {
        fightProperty = pro;
        // Sets hpVolume equal to hp when the stats are installed; for example, hp 5000 gives
        // hpVolume 5000.
        fightProperty.hpVolume = fightProperty.hp;
        // Always replaces critHurt with 20000, whatever value the incoming stats carried.
        fightProperty.critHurt = 20000;
    }

    //返回战舰觉醒等级获得的属性加成数据
    public WarShipAwakenInfo GetAwakenInfoByLevel(int awakenLevel)
    {
        // Returns the first entry whose awakenLevel equals the argument. If no entry has that
        // level, for example 3 when only levels 1 and 2 are listed, the loop ends and null is
        // returned.
        for (int i = 0; i < awakenInfoList.Count; i++)
        {
            if (awakenInfoList[i].awakenLevel == awakenLevel)
            {
                return awakenInfoList[i];
            }
        }
        return null;
    }
    /*********************************************************************************
     * 返回战舰属性中的 战舰本身基础数据
    //********************************************************************************/
    //返回战船单个炮塔的数量
    public int GetUnitCount(UnitType tUnitType)
    {
        // Gives the num of the first entry with a matching type. An absent type gives 0, so it
        // reads as no units of that kind rather than as an error.
        foreach (var item in unitOfWarshipInfo)
        {
            if (item.type == tUnitType)
                return item.num;
        }

        return 0;
    }

    public string GetCountrySpriteName()
    {
        // Each nation has two names: the GQ_S_ set when AccountControl.isExamineMode is true, the
        // TY_GQ_ set otherwise.
        switch ((NationType)nationality)
        {
            case NationType.JAPAN:
                return AccountControl.isExamineMode ? "GQ_S_RB" : "TY_GQ_01";
            case NationType.GERMANY:
                // Germany is the only nation whose name also depends on the account's area type.
                // An area of Germany selects the _2 variant outside examine mode, while examine
                // mode gives GQ_S_DG in both branches.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
                    return AccountControl.isExamineMode ? "GQ_S_DG" : "TY_GQ_04_2";
                else
                    return AccountControl.isExamineMode ? "GQ_S_DG" : "TY_GQ_04";
            case NationType.UK:
                return AccountControl.isExamineMode ? "GQ_S_YG" : "TY_GQ_03";
            case NationType.USA:
                return AccountControl.isExamineMode ? "GQ_S_MG" : "TY_GQ_02";
            case NationType.RUSS:
                return AccountControl.isExamineMode ? "GQ_S_ELS" : "TY_GQ_10";
            // Nations not listed, and any out-of-range byte, fall through to an empty string.
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Follows GetCountrySpriteName case by case, adding _H to the examine-mode names and _h to the
    /// others. A nation added to one method needs the same case in the other.
    /// </summary>
    public string GetCountrySpriteNameDark()
    {
        switch ((NationType)nationality)
        {
            case NationType.JAPAN:
                return AccountControl.isExamineMode ? "GQ_S_RB_H" : "TY_GQ_01_h";
            case NationType.GERMANY:
                if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
                    return AccountControl.isExamineMode ? "GQ_S_DG_H" : "TY_GQ_04_2_h";
                else
                    return AccountControl.isExamineMode ? "GQ_S_DG_H" : "TY_GQ_04_h";
            case NationType.UK:
                return AccountControl.isExamineMode ? "GQ_S_YG_H" : "TY_GQ_03_h";
            case NationType.USA:
                return AccountControl.isExamineMode ? "GQ_S_MG_H" : "TY_GQ_02_h";
            case NationType.RUSS:
                return AccountControl.isExamineMode ? "GQ_S_ELS_H" : "TY_GQ_10_h";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Only four ship types have an icon; any other WarshipType value returns an empty string.
    /// </summary>
    public string GetShipTypeSpritename()
    {
        switch ((WarshipType)typeId)
        {
            case WarshipType.BATTLAIR:
                return "chuanku39";
            case WarshipType.DESTROYER:
                return "chuanku40";
            case WarshipType.LCRUISER:
                return "chuanku41";
            case WarshipType.LCARRIER:
                return "chuanku_cv_1";
            default:
                return string.Empty;
        }
    }

    public string GetShipTypeSpritenameDark()
    {
        switch ((WarshipType)typeId)
        {
            case WarshipType.BATTLAIR:
                return "chuanku39_h";
            case WarshipType.DESTROYER:
                return "chuanku40_h";
            case WarshipType.LCRUISER:
                return "chuanku41_h";
            case WarshipType.LCARRIER:
                return "chuanku_cv_1";
            default:
                return string.Empty;
        }
    }
}
