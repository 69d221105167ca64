/*
 * Loads guild tables (technology research, contribution costs, limit conditions, guild war
 * conditions and personal war rewards) into static dictionaries served by static getters. Read
 * runs the loads one after another as coroutines and ends by running InitGuildWar, which fills the
 * two war tables. Each step copies its rows out of XmlHelper's shared alList before the next load
 * replaces that list. Contribution rows are grouped into a list per type, and several getters
 * return only the first row of a group or of a type.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildPool : IDatabase
{
    private static Dictionary<int, GuildInfo> TableInfo = new Dictionary<int, GuildInfo>();
    private static Dictionary<byte, GuildLimitInfo> LimitInfo = new Dictionary<byte, GuildLimitInfo>();
    private static Dictionary<int, GuildTechnologyInfo> TecTable = new Dictionary<int, GuildTechnologyInfo>();
    /// <summary>
    /// Contribution rows grouped by type, in file order within each list.
    /// </summary>
    private static Dictionary<int, List<ContributionInfo>> ConTable = new Dictionary<int, List<ContributionInfo>>();
    private static Dictionary<int, GuildWarInfo> guildWarCondition = new Dictionary<int, GuildWarInfo>();
    private static Dictionary<int, ClimbingRankAwardInfo> rankAwardTable = new Dictionary<int, ClimbingRankAwardInfo>();

    public override System.Collections.IEnumerator Read()
    {
        
        rankAwardTable.Clear();
        LimitInfo.Clear();
        ConTable.Clear();
        TecTable.Clear();
        TableInfo.Clear();
        //联盟科技数据表
        GuildTechnologyInfo techInfo = new GuildTechnologyInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(techInfo, "Data/LianmengResearch", true));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (var item in datas)
        {
            techInfo = (GuildTechnologyInfo)item;
            TecTable.Add(techInfo.id, techInfo);
        }
        //联盟贡献度
        ContributionInfo Cinfo = new ContributionInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(Cinfo, "Data/contribution", true));
        datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            Cinfo = (ContributionInfo)datas[i];
            // The first row of a type creates its list, so every list in ConTable holds at least
            // one row.
            if (!ConTable.ContainsKey(Cinfo.type))
            {
                List<ContributionInfo> temp = new List<ContributionInfo>();
                temp.Add(Cinfo);
                ConTable.Add(Cinfo.type, temp);
            }
            else
            {
                ConTable[Cinfo.type].Add(Cinfo);
            }
        }
        GuildLimitInfo limit = new GuildLimitInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(limit, "Data/lianmengLimitCondition", true));
        datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            limit = (GuildLimitInfo)datas[i];
            // Keyed by the byte limitCondition; a repeated condition makes Add throw.
            LimitInfo.Add(limit.limitCondition, limit);
        }
        // Waits for both war tables, so Read completes only after they are loaded.
        yield return GameManager.GetInstance().StartCoroutine(InitGuildWar());

    }


    public System.Collections.IEnumerator InitGuildWar()
    {
        guildWarCondition.Clear();
        GuildWarInfo limit = new GuildWarInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(limit, "Data/GuildWarCondition", true));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (var item in datas)
        {
            limit = (GuildWarInfo)item;
            guildWarCondition.Add(limit.id, limit);
        }

        ClimbingRankAwardInfo awardInfo = new ClimbingRankAwardInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(awardInfo, "Data/lianmengzhanPersonalReward", true));
        datas = XmlHelper.GetInstance().alList;
        foreach (var item in datas)
        {
            awardInfo = (ClimbingRankAwardInfo)item;
            // Award items are prepared once at load, before the row is stored.
            awardInfo.SetAwardItems();
            rankAwardTable.Add(awardInfo.id, awardInfo);
        }
    }

    public override System.Collections.IEnumerator ReRead()
    {
        TableInfo.Clear();
        TecTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static GuildInfo GetInfo(int id)
    {
        // A miss is logged as an error and returns null.
        if (TableInfo.ContainsKey(id))
        {
            return TableInfo[id];
        }
        UnityEngine.Debug.LogError("Can't find id+++" + id);
        return null;
    }

    public static GuildLimitInfo GetLimitInfo(byte id)
    {
        if (LimitInfo.ContainsKey(id))
        {
            return LimitInfo[id];
        }
        return null;
    }

    public static GuildTechnologyInfo GetTecInfo(int id)
    {
        if (TecTable.ContainsKey(id))
        {
            return TecTable[id];
        }

        return null;
    }

    public static List<GuildTechnologyInfo> GetAllTecInfo()
    {
        // Keeps the first technology met for each type, in dictionary enumeration order; temp
        // records the types already taken.
        List<GuildTechnologyInfo> info = new List<GuildTechnologyInfo> ();
        List<byte> temp= new List<byte>();
        foreach (var item in TecTable.Values)
        {
            if (!temp.Contains(item.type))
            {
                temp.Add(item.type);
                info.Add(item);
            }
        }
        return info;
    }

    public static ContributionInfo GetConInfo(int type, int times)
    {
        if (ConTable.ContainsKey(type))
        {
            // Linear scan returning the first row of this type whose time equals times, or null.
            for (int i = 0; i < ConTable[type].Count; i++)
            {
                if (ConTable[type][i].time == times)
                {
                    return ConTable[type][i];
                }
            }
        }

        return null;
    }

    public static List<ContributionInfo> GetConInfoList()
    {
        List<ContributionInfo> list = new List<ContributionInfo>();
        foreach (var item in ConTable.Values)
        {
            // Safe to index because each group holds at least one row; this gives one row per
            // contribution type.
            list.Add(item[0]);
        }
        return list;
    }

    public static GuildWarInfo GetGuildWarLimit()
    {
        // Only the row with id 0 is used as the war limit.
        if (guildWarCondition.ContainsKey(0))
        {
            return guildWarCondition[0];
        }
        return null;
    }

    public static List<ClimbingRankAwardInfo> GetRankAwardList()
    {
        List<ClimbingRankAwardInfo> retList = new List<ClimbingRankAwardInfo>();
        // Copies the values into a new list, so callers cannot change the stored table through it.
        foreach (var item in rankAwardTable.Values)
        {
            retList.Add(item);
        }
        return retList;
    }
}
