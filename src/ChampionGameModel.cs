/*
 * Data holders for the championship rankings: a guild with its member list, and a player with
 * guild position, gold and fight records cached by page.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChampionGameGuild
{
    public int rank;
    public int id;//guildId
    public string name;
    public int winCount;
    public byte level;
    public List<ChampionGamePlayer> playerList = new List<ChampionGamePlayer>();


    public List<ChampionGamePlayer> GetPlayerListByPage(int page)
    {
        int pagelength = 7;
        List<ChampionGamePlayer> retList = new List<ChampionGamePlayer>();
        // Page p covers indices 7p up to 7p + 6, clipped to the list; with 10 players, page 1
        // gives indices 7 to 9.
        int minIndex = pagelength * page;
        int maxIndex = pagelength * (page +1);
        if (maxIndex > playerList.Count)
        {
            maxIndex = playerList.Count;

        }
        
        // A start index past the end, such as page 2 with 10 players, returns an empty list.
        if (minIndex < playerList.Count)
        {
            for (int i = minIndex; i < maxIndex; i++)
            {
                retList.Add(playerList[i]);
            }
        }
        
        
        
        return retList;
    }
}

public class ChampionGamePlayer
{
    public int rank;
    public int id;
    public string name;
    public int winCount;
    public byte iconIndex;
    public byte level;
    public string guildName;
    public GuildPosition guildPostType;
    public int gold;
    /// <summary>
    /// Keys are fight record page numbers, filled as the record panel requests each page.
    /// </summary>
    public IDictionary<int, ChampionGameRecord> recordDictionary = new Dictionary<int, ChampionGameRecord>();


    public string GetPosName()
    {
        // Maps the guild position to a config display string; unknown positions fall back to the
        // Normal string.
        switch (guildPostType)
        {
            case GuildPosition.Normal:
                return Config.ConfigString[32];
            case GuildPosition.VicePresident:
                return Config.ConfigString[34];
            case GuildPosition.President:
                return Config.ConfigString[35];
            case GuildPosition.Officer:
                return Config.ConfigString[33];
            default:
                return Config.ConfigString[32];
        }
    }
}
