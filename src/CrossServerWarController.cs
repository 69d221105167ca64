/*
 * Holds the client-side cross-server war state of one player: the latest war data, the enemy, rank
 * and chat lists, the selected enemy and two countdown timers. Panels call its Apply methods,
 * which forward to CrossServerWarAction. The action's reply handlers call the On methods here,
 * which store the results and refresh the current panel. Init must run first, because it creates
 * both timers and makes the end of either one request the war data again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossServerWarController : IHandler
{
    public MyTimeByDouble openTime;
    public MyTimeByDouble endTime;
    /// <summary>
    /// Set by OnApplyRankData from the total player count.
    /// </summary>
    public int totalRankPage;
    public bool isPlayerWin = false;
    public byte openSign = 0;

    public CrossServerWarData crossServerWarData = new CrossServerWarData();
    public CrossServerWarPlayerData selectEnemy = new CrossServerWarPlayerData();
    public CrossServerWarPlayerData selectBuffTarget = new CrossServerWarPlayerData();

    /// <summary>
    /// One-based rank page; ApplyRankData resets it to 1 whenever a request starts at 0.
    /// </summary>
    public int currentRankPage = 1;
    /// <summary>
    /// Entries per rank page, and the default request length when none is given.
    /// </summary>
    public readonly int cellOfPage = 20;
    /// <summary>
    /// Used both as the number of chat messages requested and as the most that GetChatInfoList
    /// returns.
    /// </summary>
    public readonly int maxChatMsg = 50;
    public readonly int request_chat_msg_interval = 10;
    public readonly int request_rank_msg_interval = 15;

    Player player = null;
    bool isInitFinish = false;

    List<CrossServerWarPlayerData> enemyList = new List<CrossServerWarPlayerData>();
    List<CrossServerWarPlayerData> rankList = new List<CrossServerWarPlayerData>();
    List<CrossServerWarChatInfo> chatInfoList = new List<CrossServerWarChatInfo>();
    List<CrossServerWarChatInfo> totalChatInfoList = new List<CrossServerWarChatInfo>();

    public bool IsBuildingOpen
    {
        get
        {
            if (openSign == 1)
            {
                return true;
            }
            return false;
        }
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.CrossServerWar;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
        // Both timers start at zero; server replies set their values later.
        openTime = TimeManager.GetInstance().AddTimeByDouble(0);
        endTime = TimeManager.GetInstance().AddTimeByDouble(0);
        openTime.onFinish = ApplyCrossServerWarData;
        endTime.onFinish = ApplyCrossServerWarData;
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public void ApplyCrossServerWarData()
    {
        CrossServerWarAction.GetInstance().ApplyCrossServerWarData();
    }

    public void OnApplyCrossServerWarData(CrossServerWarData data)
    {
        crossServerWarData = data;
        openTime.currentTimeByDouble = data.openTime;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyRefreshEnemy()
    {
        CrossServerWarAction.GetInstance().ApplyRefreshEnemy();
    }

    public void OnApplyRefreshEnemy(List<CrossServerWarPlayerData> list)
    {
        enemyList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyCrossServerWarFight(string targetId, List<AbsWarship> shipList)
    {
        // Looks for the matching id in the last refreshed enemy list. If none matches, selectEnemy
        // keeps its previous value, or the default empty entry, and still receives the ships.
        foreach (var data in enemyList)
        {
            if (data.playerId.Equals(targetId))
            {
                selectEnemy = data;
                break;
            }
        }
        selectEnemy.GetShipList().Clear();
        selectEnemy.GetShipList().AddRange(shipList);
        // The battle mode is set even when no ships arrived; with an empty list a tip is shown
        // instead of starting the battle.
        battleController.battleMode = BattleMode.CrossServerWar;
        if (shipList.Count > 0)
        {
            battleController.StartBattle();
        }
        else
        {
            TipManager.GetInstance().ShowTip(40010);
        }
    }

    public void ApplyEndFight(int selfTotalHp, int enemyTotalHp)
    {
        CrossServerWarAction.GetInstance().ApplyEndFight(selectEnemy.playerId, selfTotalHp, enemyTotalHp);
    }

    public void ApplyRankData(int startId, bool isSelfServer, int cellCount = 0)
    {
        // A request from 0 resets the page to 1, and a cellCount of 0 means a full page of
        // cellOfPage entries.
        if (startId == 0)
        {
            currentRankPage = 1;
        }
        if (cellCount == 0)
        {
            cellCount = cellOfPage;
        }
        CrossServerWarAction.GetInstance().ApplyRankData(startId, cellCount, isSelfServer);
    }

    public void OnApplyRankData(int totalPlayers, List<CrossServerWarPlayerData> list)
    {
        // Rounds up: 45 players at 20 per page give 2 + 1 = 3 pages, and 40 players give exactly
        // 2.
        totalRankPage = totalPlayers / cellOfPage + (totalPlayers % cellOfPage > 0 ? 1 : 0);
        rankList.Clear();
        rankList.AddRange(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyCrossServerChat(string context)
    {
        CrossServerWarChatInfo info = new CrossServerWarChatInfo();
        info.chatType = (byte)CrossServerWarChatType.CHAT;
        info.text = context;
        CrossServerWarAction.GetInstance().ApplyCrossServerChat(context);
        ApplyCrossServerChatData();
    }

    public void ApplyCrossServerChatData()
    {
        // Asks for messages after the last one held, from its index plus one, or from 0 with an
        // empty history, up to maxChatMsg of them.
        int index = 0;
        if (totalChatInfoList.Count >= 1)
        {
            index = totalChatInfoList[totalChatInfoList.Count - 1].index + 1;
        }
        CrossServerWarAction.GetInstance().ApplyCrossServerChatData(index, maxChatMsg);
    }

    public void OnApplyCrossServerChatData(List<CrossServerWarChatInfo> list)
    {
        totalChatInfoList.AddRange(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<CrossServerWarPlayerData> GetRankList()
    {
        return rankList;
    }

    public List<CrossServerWarPlayerData> GetEnemyList()
    {
        return enemyList;
    }

    public List<CrossServerWarChatInfo> GetChatInfoList()
    {
        // Returns at most the newest maxChatMsg entries. Over the limit, GetRange returns a new
        // list of the last 50. Otherwise the shared chatInfoList is refilled with the whole
        // history and returned, so the next call overwrites what an earlier caller received.
        chatInfoList.Clear();
        if (totalChatInfoList.Count > maxChatMsg)
        {
            return totalChatInfoList.GetRange(totalChatInfoList.Count - maxChatMsg, maxChatMsg);
        }
        chatInfoList.AddRange(totalChatInfoList);
        return chatInfoList;
    }

    public FightPropertyTable GetFightPropertyTable()
    {
        // Copies the stored improvement values into a new table as attack and hp percentages.
        FightPropertyTable propertyTable = new FightPropertyTable();
        propertyTable.atkPercent = crossServerWarData.improveAtk;
        propertyTable.hpVolumePercent = crossServerWarData.improveHp;
        return propertyTable;
    }

    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }
}
