/*
 * Loads four medal tables into static dictionaries and serves lookups by medal id, suit id,
 * quality and level, or slot index. Read clears every dictionary, then loads each table in turn
 * through XmlHelper, whose shared alList holds the rows of the last load, so each table's rows are
 * processed before the next load starts. Property strings are split into id/value pairs and added
 * to each row before it is stored, and a later row with the same key overwrites an earlier one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 勋章表：勋章 (Data/medal)、大厅勋章组 (Data/medalSuit)、升级 (Data/medalLvUp)、穿戴位 (Data/medalLimit)
/// 属性串的格式为 "属性id$数值;属性id$数值"
/// </summary>
public class MedalPool : IDatabase
{
    private static MedalPool instance;
    /// <summary>
    /// Static, so all callers share one copy; GetInstance only supplies the IDatabase object.
    /// </summary>
    private static Dictionary<ushort, MedalInfo> medalInfoDic = new Dictionary<ushort, MedalInfo>();
    private static Dictionary<ushort, MedalSuitInfo> medalSuitInfoDic = new Dictionary<ushort, MedalSuitInfo>();
    /// <summary>
    /// Keyed by "quality_level" text, e.g. quality 3 and level 5 give "3_5", built the same way in
    /// Read and GetMedalLvUpInfo.
    /// </summary>
    private static Dictionary<string, MedalLvUpInfo> medalLvUpInfoDic = new Dictionary<string, MedalLvUpInfo>();
    private static Dictionary<byte, MedalLimitInfo> medalLimitInfoDic = new Dictionary<byte, MedalLimitInfo>();

    public static MedalPool GetInstance()
    {
        if (instance == null)
        {
            instance = new MedalPool();
        }
        return instance;
    }

    public override IEnumerator Read()
    {
        // Clearing first means a reload drops rows no longer present in the data.
        medalInfoDic.Clear();
        medalSuitInfoDic.Clear();
        medalLvUpInfoDic.Clear();
        medalLimitInfoDic.Clear();

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new MedalInfo(), "Data/medal", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            MedalInfo info = (MedalInfo)obj;
            // Property ids are stored as bytes; e.g. "1$100;2$50" adds id 1 with 100 and id 2 with
            // 50.
            foreach (int[] p in ParsePairs(info.baseProperty)) info.AddBaseProperty((byte)p[0], p[1]);
            foreach (int[] p in ParsePairs(info.mapProperty)) info.AddMapProperty((byte)p[0], p[1]);
            // Conditions and their counts come from separate strings and are matched only by
            // position in the two lists.
            foreach (int v in ParseList(info.exchangeConditions)) info.AddBuyCondition(v);
            foreach (int v in ParseList(info.exchangeConditionNums)) info.AddBuyConditionNum(v);
            medalInfoDic[info.medalId] = info;
        }

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new MedalSuitInfo(), "Data/medalSuit", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            MedalSuitInfo info = (MedalSuitInfo)obj;
            // The two- to five-piece suit properties are flattened into one id list and one value
            // list in that order, so an id and its value share an index, but nothing records which
            // piece count they came from.
            foreach (string str in new string[] { info.twoProperty, info.threeProperty, info.fourProperty, info.fiveProperty })
            {
                foreach (int[] p in ParsePairs(str))
                {
                    info.AddSuitPropertyId((byte)p[0]);
                    info.AddSuitPropertyValue(p[1]);
                }
            }
            medalSuitInfoDic[info.conventionId] = info;
        }

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new MedalLvUpInfo(), "Data/medalLvUp", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            MedalLvUpInfo info = (MedalLvUpInfo)obj;
            foreach (int[] p in ParsePairs(info.promotePropertyRatio)) info.AddPromoteProp((byte)p[0], p[1]);
            // Only the ratio string is parsed; the row is stored under its quality and level.
            medalLvUpInfoDic[info.medalQuality + "_" + info.level] = info;
        }

        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new MedalLimitInfo(), "Data/medalLimit", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            MedalLimitInfo info = (MedalLimitInfo)obj;
            medalLimitInfoDic[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    //"1$100;2$50" -> [1,100],[2,50]
    private static List<int[]> ParsePairs(string str)
    {
        List<int[]> list = new List<int[]>();
        if (string.IsNullOrEmpty(str)) return list;
        foreach (string part in str.Split(';'))
        {
            string[] kv = part.Split('$');
            // Parts without a $ are skipped, e.g. "1$100;7" yields only [1,100]; fields after the
            // second are ignored, and a non-number throws FormatException.
            if (kv.Length > 1)
            {
                list.Add(new int[] { int.Parse(kv[0]), int.Parse(kv[1]) });
            }
        }
        return list;
    }

    //"3$5" -> [3,5]
    private static List<int> ParseList(string str)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(str)) return list;
        foreach (string part in str.Split('$'))
        {
            // Unlike ParsePairs, nothing is skipped: any part that is not an integer, including an
            // empty one from "3$$5", throws.
            list.Add(int.Parse(part));
        }
        return list;
    }

    public static MedalInfo GetMedalInfo(ushort id)
    {
        // An unknown id gives null rather than throwing; the other lookups behave the same.
        if (medalInfoDic.ContainsKey(id)) return medalInfoDic[id];
        return null;
    }

    public static Dictionary<ushort, MedalInfo> GetMedalInfoDic()
    {
        // Returns the live dictionary, which the next Read clears and refills.
        return medalInfoDic;
    }

    public static MedalSuitInfo GetMedalSuitInfo(ushort conventionId)
    {
        if (medalSuitInfoDic.ContainsKey(conventionId)) return medalSuitInfoDic[conventionId];
        return null;
    }

    public static Dictionary<ushort, MedalSuitInfo> GetMedalSuitInfoDic()
    {
        return medalSuitInfoDic;
    }

    //品质 quality 的勋章升到 level 级的信息
    public static MedalLvUpInfo GetMedalLvUpInfo(byte quality, byte level)
    {
        // Same key form as in Read, e.g. quality 2 and level 10 give "2_10".
        string key = quality + "_" + level;
        if (medalLvUpInfoDic.ContainsKey(key)) return medalLvUpInfoDic[key];
        return null;
    }

    public static MedalLimitInfo GetMedalLimitInfo(byte index)
    {
        if (medalLimitInfoDic.ContainsKey(index)) return medalLimitInfoDic[index];
        return null;
    }
}
