/*
 * Loads crew definitions and crew slot unlock levels into two static tables, one after the other.
 * Read fills the crew table first and then the slot table, keyed by crew id and by slot position;
 * a duplicate key makes Add throw. The lookups either use the key directly or scan all crew for a
 * matching quality, type and level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SailorPool : IDatabase
{
    public override IEnumerator Read()
    {
        // Both tables are cleared before loading so that a reread does not hit duplicate keys.
        OpenTable.Clear();
        sailorInfoTable.Clear();
        SailorInfo sailorInfo = new SailorInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(sailorInfo, "Data/sailor", true));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object anyData in data)
        {
            sailorInfo = (SailorInfo)anyData;
            sailorInfoTable.Add(sailorInfo.infoId, sailorInfo);
        }
        // Each load takes its rows from alList right after its own coroutine finishes, before the
        // next load starts.
        SailorOpenLvInfo openInfo = new SailorOpenLvInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(openInfo, "Data/sailorOpenLv", true));
        data = XmlHelper.GetInstance().alList;
        foreach (object anyData in data)
        {
            openInfo = (SailorOpenLvInfo)anyData;
            OpenTable.Add(openInfo.sailorPosition, openInfo);
        }
    }

    public override IEnumerator ReRead()
    {
        // Read is awaited, so callers resume only after the tables are refilled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static SailorInfo GetSailorInfo(ushort infoId)
    {
        if (sailorInfoTable.ContainsKey(infoId))
        {
            return sailorInfoTable[infoId];
        }
        return null;
    }

    public static SailorInfo GetSailorInfo(byte quality, byte postType, byte level)
    {
        // Returns the first exact match on quality, type and level. Dictionary order is not
        // guaranteed, so duplicate combinations give no fixed result.
        foreach (SailorInfo temp in sailorInfoTable.Values)
        {
            if (quality == temp.quality && postType == temp.tinyTypeId && level == temp.level)
            {
                return temp;
            }
        }
        return null;
    }

    public static List<SailorInfo> GetSailorInfoList(byte postType, byte quality, byte level)
    {
        List<SailorInfo> list = new List<SailorInfo>();
        foreach (SailorInfo temp in sailorInfoTable.Values)
        {
            // Unlike the single lookup, level here is an upper bound, so every level up to it is
            // included; the parameter order also differs, with postType before quality.
            if (postType == temp.tinyTypeId && quality == temp.quality && temp.level <= level)
            {
                list.Add(temp);
            }
        }
        return list;
    }

    public static SailorOpenLvInfo GetOpenInfo(byte pos)
    {
        if (OpenTable.ContainsKey(pos))
        {
            return OpenTable[pos];
        }
        // A slot that is not found logs an error and returns null, so callers must check the
        // result.
        Debug.LogError("Can't find this pos Info");
        return null;
    }

    private static Dictionary<ushort, SailorInfo> sailorInfoTable = new Dictionary<ushort, SailorInfo>();
    private static Dictionary<byte, SailorOpenLvInfo> OpenTable = new Dictionary<byte, SailorOpenLvInfo>();

}
