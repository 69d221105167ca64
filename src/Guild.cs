/*
 * Holds one guild's list and guild-war fields, plus three private lists: technology, daily
 * contribution and members. The getters hand out these lists themselves, so a caller that edits a
 * returned list changes the guild. SetConData adds or updates one contribution entry per currency
 * type. SetTecData only updates technologies that are already in the list.
 */
using System.Collections.Generic;

/// <summary>
/// 公会
/// </summary>
public class Guild
{
    public int id;
    public string Name = string.Empty;
    public string PresidentName = string.Empty;
    public int NowNumber;
    public int MaxNumber;
    public int Level;
    public int NowExp;
    public int Rank;
    public int Combat;
    //公告
    public string Announcement = string.Empty;
    //简介
    public string Introduction = string.Empty;
    public GuildState State;
    //所属国家
    public NationInfo nation;

    //公会战
    public int score;
    public int attackIndex;
    public GuildWarGuildState guildWarState;
    public int playerPage;
    public GuildWarGDefenseRecord guildWarGDefenseRecord = new GuildWarGDefenseRecord();

    List<GuildTechnologyData> tecList = new List<GuildTechnologyData>();
    List<ContributionData> conList = new List<ContributionData>();
    List<GuildPlayer> playerList = new List<GuildPlayer>();

    public List<GuildTechnologyData> GetTecList()
    {
        return tecList;
    }

    public List<ContributionData> GetConData()
    {
        return conList;
    }

    public List<GuildPlayer> GetPlayerList()
    {
        return playerList;
    }

    /// <summary>
    /// 设置某种货币今日的贡献次数
    /// </summary>
    public void SetConData(byte type, byte times)
    {
        // Matches on the currency type cast to byte. The first match is updated and the method
        // returns, so at most one entry per type is touched.
        foreach (ContributionData data in conList)
        {
            if ((byte)data.currency.type == type)
            {
                data.SetTimes(times);
                return;
            }
        }
        // No entry exists for this type yet, so one is created and later calls will find it.
        ContributionData newData = new ContributionData();
        newData.currency.type = (Currency.CURRENCY_TYPE)type;
        newData.SetTimes(times);
        conList.Add(newData);
    }

    /// <summary>
    /// 科技提升
    /// </summary>
    public void SetTecData(ushort id, int num)
    {
        // Unknown ids are ignored and no entry is added. Every entry with a matching InfoId is
        // updated, not just the first one.
        foreach (GuildTechnologyData data in tecList)
        {
            if (data.InfoId == id)
            {
                data.NowNum = num;
            }
        }
    }
}
