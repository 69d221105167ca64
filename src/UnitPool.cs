/*
 * Loads three tables into static dictionaries: part rows from "Data/part", cannon rows from
 * "Data/cannon" and hit rows from "Data/partHit". Part and cannon rows are read with a linked
 * fight property table. Each unit row gets its type list built, its fight properties seeded from
 * source health and fire interval, and its upgrade currency list prepared, and is then stored by
 * id. GetUnitInfo searches parts before cannons; the other finders scan table values and return
 * the first match found.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class UnitPool : IDatabase
{
    static private Dictionary<int, UnitInfo> dataTable = new Dictionary<int, UnitInfo>();//用于小刀、大炮公共参考的id
    static private Dictionary<int, UnitInfo> cannonTable = new Dictionary<int, UnitInfo>();//炮管id
    static private Dictionary<int, UnitDamageInfo> unitDamageInfoTable = new Dictionary<int, UnitDamageInfo>();

    public override IEnumerator Read()
    {
        unitDamageInfoTable.Clear();
        dataTable.Clear();
        cannonTable.Clear();
        UnitInfo newObj = new UnitInfo();
        FightPropertyTable table = new FightPropertyTable();
        //刀表
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(newObj,table,"SetFightPropertyTable", "Data/part"));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in datas)
        {
            newObj = (UnitInfo)obj;
            newObj.SetTypeList();
            // Parts read the fightPropertyTable field directly, whereas cannons below go through
            // GetMyselfFightPropertyTable.
            FightProperty myFightProperty = newObj.fightPropertyTable;
            myFightProperty.hp = newObj.sourceHealth;
            // Current and maximum health start equal.
            myFightProperty.hpVolume = myFightProperty.hp;
            myFightProperty.atkSpeed = newObj.sourceFireInterval;
            //一次性的写好由商店需要消耗的货币类型协议所需的格式
            if (newObj.upLevelNeedCurrencyTypeIds != null)
            {
                // Rows without currency type ids skip this, and their upLevelCurrencyList is left
                // as it was.
                newObj.upLevelCurrencyList = Currency.GetCurrencyListByString(newObj.upLevelNeedCurrencyTypeIds, newObj.upLevelNeedCurrencyNums);
            }
            dataTable.Add(newObj.id, newObj);
        }

        //炮表
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(newObj, table, "SetFightPropertyTable", "Data/cannon"));
        datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            newObj = (UnitInfo)datas[i];
            newObj.SetTypeList();
            FightProperty myFightProperty = newObj.GetMyselfFightPropertyTable();
            myFightProperty.hp = newObj.sourceHealth;
            myFightProperty.hpVolume = myFightProperty.hp;
            myFightProperty.atkSpeed = newObj.sourceFireInterval;
            // Cannon rows get fixed damage percentage bounds of 3000 and 5000, whatever the file
            // holds.
            newObj.damageMinPercentage = 3000;
            newObj.damageMaxPercentage = 5000;
            if (newObj.upLevelNeedCurrencyTypeIds != null)
            {
                newObj.upLevelCurrencyList = Currency.GetCurrencyListByString(newObj.upLevelNeedCurrencyTypeIds, newObj.upLevelNeedCurrencyNums);
            }
            cannonTable.Add(newObj.id, newObj);
        }

        //伤害表
        UnitDamageInfo unitDamageInfo = new UnitDamageInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(unitDamageInfo, "Data/partHit", true));
        datas = XmlHelper.GetInstance().alList;

        for (int i = 0; i < datas.Count; i++)
        {
            unitDamageInfo = (UnitDamageInfo)datas[i];
            // Add throws on a duplicate id, which ends the load early.
            unitDamageInfoTable.Add(unitDamageInfo.id, unitDamageInfo);
        }
    }

    static public UnitInfo GetUnitInfo(int id)
    {
        // An id present in both tables resolves to the part row, never the cannon.
        if (dataTable.ContainsKey(id))
        {
            return dataTable[id];
        }
        if (cannonTable.ContainsKey(id))
        {
            return cannonTable[id];
        }
        return null;
    }

    public override IEnumerator ReRead()
    {
        if (dataTable != null)
        {
            dataTable.Clear();
        }
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// 传入零件id和等级，返回同类型零件中该等级的零件信息
    /// </summary>
    /// <param name="id">零件id</param>
    /// <param name="lv">等级</param>
    static public UnitInfo GetMaxUnitValue(int id, int lv)
    {
        // The id may come from either table, but candidates come only from parts with the same
        // typeId. If the id is unknown, info is null and the first comparison throws.
        UnitInfo info = GetUnitInfo(id);
        foreach (UnitInfo tInfo in dataTable.Values)
        {
            if (info.typeId == tInfo.typeId && tInfo.lv == lv)
            {
                return tInfo;
            }
        }
        return null;
    }

    static public UnitInfo GetMaxCannon(int id, int lv)
    {
        foreach (UnitInfo tInfo in cannonTable.Values)
        {
            // Returns the first cannon at level lv whose gunNum equals 3, or null when none does.
            if (tInfo.gunNum == 3 && tInfo.lv == lv)
            {
                return tInfo;
            }
        }
        return null;
    }

    static public UnitDamageInfo GetUnitDamageInfo(UnitType type, int level)
    {
        // Returns the first hit row matching both part type and level, or null.
        foreach (UnitDamageInfo info in unitDamageInfoTable.Values)
        {
            if (info.partType == type && info.partLv == level)
            {
                return info;
            }
        }
        return null;
    }

    static public UnitDamageInfo GetMaxUnitDamageInfo(UnitType type, int lv)
    {
        foreach (UnitDamageInfo tInfo in unitDamageInfoTable.Values)
        {
            if (tInfo.partType == type && tInfo.partLv == lv)
            {
                return tInfo;
            }
        }
        return null;
    }
}
