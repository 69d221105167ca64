/*
 * Holds guild-war state shared by the war panels and items: the guild list, the current selection,
 * records, rankings, the countdown and both fight teams. Panels read and write these fields
 * directly. The methods build lists from them and report fight results.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarManager
{
    public List<Guild> guildList = new List<Guild>();
    public int attackIndexCount = 5;
    public MyTime leftTime;
    public Guild curSelectGuild;

    public GuildWarGTGRecord curGuildWarGTGRecord;
    public GuildWarPDefenseRecord curGuildWarPDefenseRecord;

    public List<GuildPlayer> guildPlayerRankList = new List<GuildPlayer>();
    public GuildPlayer selfRankGuildPlayer;
    public List<Guild> guildRankList = new List<Guild>();
    public Guild selfRankGuild;
    public short playerRankCount;
    public short guildRankCount;

    public GuildWarTeam enemyGuildWarTeam;

    public GuildWarTeam myGuildWarTeam;

    public void RefreshPanel()
    {
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Builds a new list on every read, with indexes 0 through attackIndexCount, so a count of 5
    /// gives six entries.
    /// </summary>
    public List<GuildAttackIndex> attackIndexList
    {
        get
        {
            List<GuildAttackIndex> list = new List<GuildAttackIndex>();
            for (int i = 0; i < attackIndexCount + 1; i++)
            {
                GuildAttackIndex guildAttackIndex = new GuildAttackIndex();
                guildAttackIndex.index = i;
                list.Add(guildAttackIndex);
            }
            return list;
        }
    }

    public byte repairCount = 0;

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    /// <summary>
    /// Returns the player's warships from the warship handler that are not in the fight list;
    /// myGuildWarTeam must be set first.
    /// </summary>
    public List<AbsWarship> GetNoTeamShip()
    {
        List<AbsWarship> shipList = new List<AbsWarship>();
        
        List<AbsWarship> fightShipList = myGuildWarTeam.fightShipList;

        List<AbsWarship> wlist = warshipController.GetWarshipList(true); ;
        foreach (AbsWarship w in wlist)
        { 
            if (!fightShipList.Contains(w))
            {
                shipList.Add(w);
            }
        }
        return shipList;
    }

    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }

    /// <summary>
    /// Linear search by id; returns null when no guild matches.
    /// </summary>
    public Guild GetGuild(int id)
    {
        foreach (Guild g in guildList)
        {
            if (g.id == id)
            {
                return g;
            }
        }
        return null;
    }

    /// <summary>
    /// Sends both teams' shipList with the result, then clears the enemy team, so both teams must
    /// be set when this is called.
    /// </summary>
    public void FightEnd(bool isWin){

        GuildWarAction.GetInstance().FightEnd(isWin, myGuildWarTeam.shipList, enemyGuildWarTeam.shipList);
        enemyGuildWarTeam = null;
    }
    
    /// <summary>
    /// True only when the countdown exists and has reached exactly 0; while time remains, the
    /// panels show the timer instead.
    /// </summary>
    public bool isCanFight
    {
        get
        {
            if(leftTime != null && leftTime.currentTime == 0)
            {
                return true;
            }
            return false;
        }
    }



}
