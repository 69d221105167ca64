#region 模块信息
/*==========================================
// 模块名：BttleShipFactoryPool
// 创建日期：2014/5/17 15:32:23
// 描述说明：战舰工厂牌子数据库
//==========================================*/
#endregion

using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 战舰工厂牌子映射表
/// </summary>
public class BattleShipFactoryPool : IDatabase
{
    #region 战舰工厂
    /// <summary>
    /// Keyed by factory level, and filled in the first step of Read.
    /// </summary>
    private static Dictionary<byte, BattleShipFactoryInfo> battleShipFactoryTable = new Dictionary<byte, BattleShipFactoryInfo>();
    #endregion
    /// <summary>
    /// 战舰工厂科技图表
    /// </summary>
    private static Dictionary<UInt16, WarshipConvertInfo> factoryBlueMapTable = new Dictionary<UInt16, WarshipConvertInfo>();

    /// <summary>
    /// Keyed by level, and only the first row seen for each level is kept.
    /// </summary>
    private static Dictionary<byte, DrawBlueMapInfo> drawBlueMapTable = new Dictionary<byte, DrawBlueMapInfo>();
    /// <summary>
    /// Cv转速改造
    /// </summary>
    private static Dictionary<int, CvPageConvertInfo> cvPageConvertMapTable = new Dictionary<int, CvPageConvertInfo>();

    
    public override IEnumerator Read()
    {
        //清除
        factoryBlueMapTable.Clear();
        drawBlueMapTable.Clear();
        //读取战舰工厂信息
        battleShipFactoryTable.Clear();
        // Read loads four tables in sequence: factory levels, blueprint conversions, blueprint
        // drawing, then CV conversions. Each load is awaited before its rows are taken, because
        // all of them return data through the same alList.
        BattleShipFactoryInfo factoryInfo = new BattleShipFactoryInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(factoryInfo, "Data/warshipFactory", true));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            factoryInfo = (BattleShipFactoryInfo)datas[i];
            // enemyShipIds holds ids joined by '$', so "101$102" adds 101 and 102. An empty field
            // splits into one empty string, and UInt16.Parse then throws, ending the load.
            string[] shipIdStrs = factoryInfo.enemyShipIds.Split(new char[] {'$'});
            foreach (string s in shipIdStrs)
            {
                factoryInfo.AddEnemyShipId(UInt16.Parse(s));
            }
            // dropShow follows the same '$'-joined format and has the same empty-field behaviour.
            string[] itemIdStrs = factoryInfo.dropShow.Split(new char[] {'$'});
            foreach (string s in itemIdStrs)
            {
                factoryInfo.AddDropItemId(UInt16.Parse(s));
            }
            // A level that appears twice makes Add throw, stopping Read before the later tables
            // load.
            battleShipFactoryTable.Add(factoryInfo.level, factoryInfo);
        }
        //读取战舰工厂科技图表
        
        WarshipConvertInfo warshipConvertInfo = new WarshipConvertInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(warshipConvertInfo, "Data/warshipConvert", true));
        List<System.Object> blueMapDatas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in blueMapDatas)
        {
            warshipConvertInfo = (WarshipConvertInfo)obj;
            // The two '$' lists pair up by position. Ids "1$3" with amounts "500$20" give currency
            // type 1 costing 500 and type 3 costing 20. The amount list needs at least as many
            // entries as the id list, or indexing it throws.
            string[] currencyIdStr = warshipConvertInfo.buyNeedCurrencyTypeIds.Split(new char[]{'$'});
            string[] currencyNumStr = warshipConvertInfo.buyNeedCurrencyNums.Split(new char[] { '$' });
            for (int i = 0; i < currencyIdStr.Length; i++)
            {
                Currency currency = new Currency();
                // The id is parsed as a byte before the enum cast, so a value outside 0–255 or a
                // non-number throws.
                currency.type = (Currency.CURRENCY_TYPE)byte.Parse(currencyIdStr[i]);
                currency.restAmount = int.Parse(currencyNumStr[i]);
                warshipConvertInfo.AddCurrency(currency);
            }
            // Rows are keyed by blueprintId, and a repeated blueprint id makes Add throw.
            factoryBlueMapTable.Add(warshipConvertInfo.blueprintId, warshipConvertInfo);
        }

        //读取画蓝图
        DrawBlueMapInfo drawBlueMapInfo = new DrawBlueMapInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(drawBlueMapInfo, "Data/mapping", true));
        List<System.Object> drawMapDatas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in drawMapDatas)
        {
            drawBlueMapInfo = (DrawBlueMapInfo)obj;

            // Later rows with a level already present are skipped silently, unlike the factory
            // table where a duplicate throws.
            if (!drawBlueMapTable.ContainsKey(drawBlueMapInfo.level))
            {
                drawBlueMapTable.Add(drawBlueMapInfo.level, drawBlueMapInfo);
            }
        }

        // The CV table load is awaited, so Read finishes only after all four tables are filled.
        yield return GameManager.GetInstance().StartCoroutine(ReadCvPageConvert());
    }
    /// <summary>
    /// Cv转速改造
    /// </summary>
    public System.Collections.IEnumerator ReadCvPageConvert()
    {
        // The CV table is cleared here instead of in Read, so this public method can refill it on
        // its own.
        cvPageConvertMapTable.Clear();
        CvPageConvertInfo cvInfo = new CvPageConvertInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(cvInfo, "Data/cvPageConvert", true));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in datas)
        {
            cvInfo = (CvPageConvertInfo)obj;
            if (!cvPageConvertMapTable.ContainsKey(cvInfo.convertNeedItemId))
            {
                // Entries are stored under the row's convertNeedItemId.
                cvPageConvertMapTable.Add(cvInfo.convertNeedItemId, cvInfo);
            }
        }

    }
    /// <summary>
    /// 重读
    /// </summary>
    public override System.Collections.IEnumerator ReRead()
    {
        // Read is awaited, so this coroutine ends only after the factory tables are rebuilt.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    #region 战舰工厂
    /// <summary>
    /// 按战舰工厂级别索引战舰工厂牌子信息
    /// </summary>
    public static BattleShipFactoryInfo GetBattleShipFactoryInfo(byte level)
    {
        if (battleShipFactoryTable.ContainsKey(level))
        {
            return battleShipFactoryTable[level];
        }
        // Returns null for a level with no factory row.
        return null;
    }
    #endregion

    /// <summary>
    /// 按炮台蓝图Id索引战舰工厂科技图表信息
    /// </summary>
    public static WarshipConvertInfo GetWarshipConvertInfo(UInt16 blueMapId)
    {
        if (factoryBlueMapTable.ContainsKey(blueMapId))
        {
            return factoryBlueMapTable[blueMapId];
        }
        return null;
    }


    /// <summary>
    /// 返回战舰工厂科技图表信息
    /// </summary>
    public static Dictionary<UInt16, WarshipConvertInfo> GetFactoryBlueMapTable()
    {
        // Returns the live dictionary that Read clears and refills, not a copy.
        return factoryBlueMapTable;
    }
    /// <summary>
    /// 画蓝图信息
    /// </summary>
    public static DrawBlueMapInfo GetDrawBlueMapInfo(byte level)
    {
        if (drawBlueMapTable.ContainsKey(level))
        {
            return drawBlueMapTable[level];
        }
        return null;
    }
    /// <summary>
    /// 根据id获取CV转速改造数据
    /// </summary>
    public static CvPageConvertInfo GetCvPageConvertInfo(int id)
    {
        // The lookup key is whatever ReadCvPageConvert stored entries under, which is each row's
        // convertNeedItemId.
        if (cvPageConvertMapTable.ContainsKey(id))
        {
            return cvPageConvertMapTable[id];
        }
        return null;
    }

    public static List<CvPageConvertInfo> GetCvPageConvertInfoList()
    {
        // A new list is built on every call, so callers may change it without touching the table.
        // Its order follows the dictionary's enumeration.
        List<CvPageConvertInfo> cvInfoList = new List<CvPageConvertInfo>();
        foreach (CvPageConvertInfo cvInfo in cvPageConvertMapTable.Values)
        {
            cvInfoList.Add(cvInfo);
        }
        return cvInfoList;
    }
}
