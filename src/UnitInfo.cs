/*
 * Holds one row of part configuration and derives lists and display names from its raw fields.
 * Type ids arrive as one '$'-joined string, which SetTypeList parses into typeList. Repair costs
 * are parsed from the id/num string pair on every read of RepairNeedCurrencyList. There are two
 * property tables: fightPropertyTable is the bonus given to a ship, and myselfTable is created on
 * the first GetMyselfFightPropertyTable call. Until that call, myselfFightPropertyTable falls back
 * to the ship bonus table.
 */
using System.Collections.Generic;

/// <summary>
/// 部件表（Data/part、Data/cannon）一行
/// </summary>
public class UnitInfo
{
    public int id;
    public string name;
    public string typeId;               //部件类型（UnitType 的数值）
    public int systemTypeId;            //所属系统（UnitSystemType）
    public int lv;
    public int nextLevelId;
    public string icon;
    public string model;                //航母舰载机模型
    public int weight;
    public int gunBulletId;             //炮弹 id（ArtilleryPool）
    public int gunNum;                  //炮管数
    public int repairNeedGold;
    public float sourceHealth;
    public float sourceFireInterval;
    public int damageMinPercentage;
    public int damageMaxPercentage;
    public string upLevelNeedCurrencyTypeIds;
    public string upLevelNeedCurrencyNums;
    public string repairNeedCurrencyTypeIds;
    public string repairNeedCurrencyNums;
    public List<Currency> upLevelCurrencyList = new List<Currency>();
    public List<UnitType> typeList = new List<UnitType>();

    public FightPropertyTable fightPropertyTable = new FightPropertyTable();    //对战船的加成
    private FightPropertyTable myselfTable;                                     //部件自身属性（炮）

    public FightPropertyTable myselfFightPropertyTable
    {
        get { return myselfTable != null ? myselfTable : fightPropertyTable; }
    }

    public List<Currency> RepairNeedCurrencyList
    {
        // When the type id string is null or empty, an empty list is returned and the nums string
        // is never parsed.
        get { return string.IsNullOrEmpty(repairNeedCurrencyTypeIds) ? new List<Currency>() : Currency.GetCurrencyListByString(repairNeedCurrencyTypeIds, repairNeedCurrencyNums); }
    }

    public void SetFightPropertyTable(FightPropertyTable table)
    {
        fightPropertyTable = table;
    }

    public FightPropertyTable GetMyselfFightPropertyTable()
    {
        if (myselfTable == null)
        {
            myselfTable = new FightPropertyTable();
        }
        return myselfTable;
    }

    /// <summary>
    /// typeId 可为多个类型，以 $ 分隔
    /// </summary>
    public void SetTypeList()
    {
        // Clearing first makes repeated calls replace the list instead of appending to it. Entries
        // that fail byte parsing are skipped, so "1$x$3" gives MAINGUN and ARCHIBALDGUN.
        typeList.Clear();
        if (string.IsNullOrEmpty(typeId))
        {
            return;
        }
        foreach (string s in typeId.Split('$'))
        {
            byte b;
            if (byte.TryParse(s, out b))
            {
                typeList.Add((UnitType)b);
            }
        }
    }

    public static string GetUnitTypeName(UnitType type)
    {
        string name;
        // String keys are 12000 plus the enum value, so DECK (7) looks up 12007. A missing key
        // falls back to the enum member name.
        return Config.ConfigString.TryGetValue(12000 + (int)type, out name) ? name : type.ToString();
    }

    public static string GetSystemUnitTypeName(UnitSystemType type)
    {
        string name;
        // System names use 12030 plus the value, so HULL (2) reads key 12032.
        return Config.ConfigString.TryGetValue(12030 + (int)type, out name) ? name : type.ToString();
    }

    public static string GetUnitTypeSpriteName(UnitType type)
    {
        // The number is zero-padded to two digits: MAINGUN gives bujian_01 and RADARINTERFERENCE
        // (22) gives bujian_22.
        return "bujian_" + ((byte)type).ToString("D2");
    }
}
