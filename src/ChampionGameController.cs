/*
 * Client-side state for the championship: timers, the player's and the enemy's teams, the rank
 * lists, the guild and player being viewed, healing items and buff values. Most methods send
 * requests through ChampionGameAction and open panels through PanelManager. Before opening a panel
 * they set curGuild, curPlayer or the rank type, so the panel's Refresh can read it. Fields are
 * public and filled from outside, and panels reach this handler through the player's handler
 * lookup. It also derives the ships not on the team and a fight property table built from the buff
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChampionGameController : IHandler
{
    public MyTime leftTime;

    public ChampionGamePlayer myPlayer;
    public ChampionGameGuild myGuild;
    public short myCurWinCount;
    public byte isCanUseItem;
    public byte isCanUseBuff;
    public ChampionGameTeam myChampionGameTeam;
    public ChampionGameTeam enemyChampionGameTeam;

    public MyTime repairTime;

    public ChampionGameRankType curChampionGameRankType;

    public ChampionGameGuild curGuild;
    public ChampionGamePlayer curPlayer;

    public bool isWin;

    public List<ChampionGamePlayer> playerList = new List<ChampionGamePlayer>();
    public List<ChampionGameGuild> guildList = new List<ChampionGameGuild>();

    public int repairDim = 30;

    public List<ChampionGameRecoveryHP> recoveryHPList = new List<ChampionGameRecoveryHP>();

    public List<object> rewardList = new List<object>();

    public List<BuffVauleData> addBuffVauleList = new List<BuffVauleData>();

    public HandlerType GetHanderType()
    {
        return HandlerType.ChampionGame;
    }
    public void Init(Player oPlayer)
    {
        // Seeds three healing items with hp values 100, 50 and 20. The first two use diamond
        // currency and the last uses gold; each has count 1 and restAmount 0.
        ChampionGameRecoveryHP item100 = new ChampionGameRecoveryHP();
        item100.type = ChampionGameItemType.HP100;
        item100.currency = new Currency();
        item100.currency.type = Currency.CURRENCY_TYPE.DIAMOND;
        item100.currency.restAmount = 0;
        item100.hp = 100;
        item100.count = 1;
        recoveryHPList.Add(item100);

        ChampionGameRecoveryHP item50 = new ChampionGameRecoveryHP();
        item50.type = ChampionGameItemType.HP50;
        item50.currency = new Currency();
        item50.currency.type = Currency.CURRENCY_TYPE.DIAMOND;
        item50.currency.restAmount = 0;
        item50.hp = 50;
        item50.count = 1;
        recoveryHPList.Add(item50);

        ChampionGameRecoveryHP item20 = new ChampionGameRecoveryHP();
        item20.type = ChampionGameItemType.HP20;
        item20.currency = new Currency();
        item20.currency.type = Currency.CURRENCY_TYPE.GOLD;
        item20.currency.restAmount = 0;
        item20.hp = 20;
        item20.count = 1;
        recoveryHPList.Add(item20);
    }
    
    public bool IsEnd()
    {
        // Always reports the game as ended.
        return true;
    }

    /// <summary>
    /// 根据ID取公会
    /// </summary>
    /// <param name="id">勿填guildId,guildId只是实体ID</param>
    /// <returns></returns>
    public ChampionGameGuild GetChampionGameGuild(int id)
    {
        // Linear search that returns the first guild with a matching id, or null.
        foreach (ChampionGameGuild tGuild in guildList)
        {
            if (tGuild.id == id)
            {
                return tGuild;
            }
        }
        return null;
    }
    /// <summary>
    /// Searches the ranked players first and then each guild's member list, returning the first id
    /// match or null.
    /// </summary>
    public ChampionGamePlayer GetChampionGamePlayer(int id)
    {
        foreach(ChampionGamePlayer  tPlayer in playerList)
        {
            if (tPlayer.id == id)
            {
                return tPlayer;
            }
        }
        foreach (ChampionGameGuild tGuild in guildList)
        {
            foreach (ChampionGamePlayer tPlayer in tGuild.playerList)
            {
                if (tPlayer.id == id)
                {
                    return tPlayer;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first item of the given type, or null; after Init the three seeded types are
    /// always found.
    /// </summary>
    public ChampionGameRecoveryHP GetRecoveryHPList(ChampionGameItemType type)
    {
        foreach (ChampionGameRecoveryHP item in recoveryHPList)
        {
            if (item.type == type)
            {
                return item;
            }
        }
        return null;
    }
    //----------------------------------------------------

    public void RefreshChampionGame()
    {
        // Requests the info and the top-ten guild and player ranks, then redraws the current panel
        // with the data held now.
        ChampionGameAction.GetInstance().ApplyChampionGameInfo();
        ChampionGameAction.GetInstance().ApplyGuildRank(10);
        ChampionGameAction.GetInstance().ApplyPlayerRank(10);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void RefreshPanel()
    {
        PanelManager.GetInstance().RefrushCurrentPanel();

    }
    public void EnterChampionGame()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChampionGamePanel, true, false);
    }
    public void ShowRank(ChampionGameRankType type)
    {
        // The rank type is set before the panel opens so the rank panel can read which list to
        // show.
        curChampionGameRankType = type;
        PanelManager.GetInstance().ShowPanel(Config.ChampionGameRankPanel, true, false);
    }

    /// <summary>
    /// The champion is taken to be the first entry of playerList, or null when the list is empty.
    /// </summary>
    public ChampionGamePlayer ChampionPlayer
    {
        get
        {
            if (playerList.Count > 0)
            {
                return playerList[0];
            }
            return null;
        }
    }

    public void OnFightStart()
    {
        battleController.battleMode = BattleMode.ChampionGame;
        // With no enemy ships the battle is skipped: the fight is reported as a win and tip 40010
        // is shown.
        if (enemyChampionGameTeam.shipList.Count > 0)
        {
            battleController.StartBattle();//如果敌人没船就打不了      
        }
        else {
            FightEnd(true);
            TipManager.GetInstance().ShowTip(40010, null, null, null, null);
        }
    }

    public void FightEnd(bool isPlayerWin)
    {
        // Reports with myChampionGameTeam.shipList rather than fightShipList, then clears the
        // enemy team, so a later OnFightStart needs a new enemy team to be set first.
        ChampionGameAction.GetInstance().FightEnd(isPlayerWin,myChampionGameTeam.shipList);
        enemyChampionGameTeam = null;
    }

    public void ShowGuild(ChampionGameGuild guild)
    {
        // curGuild is set right after the request so the guild player panel shows this guild.
        ChampionGameAction.GetInstance().ApplyGuildPlayer(guild.id);
        curGuild = guild;
        PanelManager.GetInstance().ShowPanel(Config.ChampionGameGuildPlayerPanel, false, false);
    }

    public void ShowPlayerFightRecord(ChampionGamePlayer player)
    {
        // Record pages start at 1, so the first record is requested and curPlayer is set for the
        // record panel.
        ChampionGameAction.GetInstance().ApplyPlayerFightRecord(player.id,1);
        curPlayer = player;
        PanelManager.GetInstance().ShowPanel(Config.ChampionGameFightRecordPanel, true, false);
    }

    /// <summary>
    /// Returns every warship from the warship handler's list (called with true) that is not in
    /// fightShipList; returns an empty list when there is no team.
    /// </summary>
    public List<AbsWarship> GetNoTeamShip()
    {
        List<AbsWarship> retList = new List<AbsWarship>();
        if (myChampionGameTeam == null)
        {
            return retList;
        }
        List<AbsWarship> teamlist = myChampionGameTeam.fightShipList;
        foreach (AbsWarship ship in warshipController.GetWarshipList(true))
        {
            if (!teamlist.Contains(ship))
            {
                retList.Add(ship);
            }
        }


        return retList;
    }

    public void OnShowHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.ChampionGame);
    }


    public FightPropertyTable GetFightPropertyTable()
    {
        FightPropertyTable tFightPropertyTable = new FightPropertyTable();
        // Each buff writes one field, with atk and hp going to percent fields. Two buffs of the
        // same type are not summed: the later one overwrites the earlier. Other property types are
        // ignored.
        foreach (BuffVauleData tBuffVauleData in addBuffVauleList)
        {
            switch (tBuffVauleData.fightPropertyType)
            {
                case FightPropertyType.atk:
                    tFightPropertyTable.atkPercent = tBuffVauleData.tVaule;
                    break;
                case FightPropertyType.hp:
                    tFightPropertyTable.hpVolumePercent = tBuffVauleData.tVaule;
                    break;
                case FightPropertyType.hit:
                    tFightPropertyTable.hit = tBuffVauleData.tVaule;
                    break;
                case FightPropertyType.dodge:
                    tFightPropertyTable.dodge = tBuffVauleData.tVaule;
                    break;
                case FightPropertyType.crit:
                    tFightPropertyTable.crit = tBuffVauleData.tVaule;
                    break;
                case FightPropertyType.resistCrit:
                    tFightPropertyTable.resistCrit = tBuffVauleData.tVaule;
                    break;
            }
        }
        return tFightPropertyTable;
    }


    
    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }
    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
}
