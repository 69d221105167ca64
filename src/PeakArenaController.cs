/*
 * Holds the client state of the two-fleet, best-of-three peak arena and passes its requests to
 * PeakArenaAction. Each Apply method sends a request, and the matching On method stores the
 * server's reply in fields, then refreshes or opens a panel. OnApplyChallenge stores the enemy
 * fleets, resets the per-challenge battle state and starts a PeakArena battle. When the enemy has
 * no ships at all, it reports a win at once instead. Init must run first, because it creates the
 * cooldown timer that OnApplySeachPlayer writes and IsNeedRedPoint reads.
 */
using System.Collections.Generic;

/// <summary>
/// 巅峰对决控制器（两支舰队，三局两胜）
/// </summary>
public class PeakArenaController : IHandler
{
    //是否从巅峰对决进入（与竞技场共用界面）
    public bool enterPeakArena;
    //当前编辑的舰队 1或2
    public int teamgroupid = 1;
    public bool issurrender;
    public bool isArenaRanking;
    public int peakarenarank;

    //第几场战斗
    public int battleNums = 1;
    /// <summary>
    /// OnApplyChallenge clears secondBattle, both fleet-null flags and issurrender at the start of
    /// every challenge, and sets battleNums back to 1.
    /// </summary>
    public int secondBattle;
    public bool battle_fleet_null;
    public bool battleallfleet_null;
    /// <summary>
    /// OnApplyChallenge empties the two alive lists at the start of each challenge.
    /// </summary>
    public List<AbsWarship> selfAliveWarShip = new List<AbsWarship>();
    public List<AbsWarship> enemyAliveWarShip = new List<AbsWarship>();
    public List<AbsWarship> selfBattleShipList = new List<AbsWarship>();
    public List<AbsWarship> enemyBattleShipList = new List<AbsWarship>();
    public List<int> restselfhp = new List<int>();
    public List<int> restenemyhp = new List<int>();

    public bool isPlayerWin;
    public int gotDiamond;
    public int bestRainging;
    public int gotGold;
    public ushort gotPvpPoint;

    //查看的玩家舰队
    public List<AbsWarship> checkTeam1 = new List<AbsWarship>();
    public List<AbsWarship> checkTeam2 = new List<AbsWarship>();

    /// <summary>
    /// Count taken from the search reply; IsNeedRedPoint needs it above 0.
    /// </summary>
    public byte challengeTime;
    public MyTime challengeCdTime;
    /// <summary>
    /// Search results from the last search reply. GetFightArenaPlayerInfo looks up the challenged
    /// player here, not in the ranking list.
    /// </summary>
    List<PeakArenaPlayerInfo> arenaPlayerList = new List<PeakArenaPlayerInfo>();
    List<PeakArenaPlayerInfo> arenaPlayerRankingList = new List<PeakArenaPlayerInfo>();
    /// <summary>
    /// Ship ids for each self fleet. GetShips skips entries of 0.
    /// </summary>
    List<ushort> selfTeam1 = new List<ushort>();
    List<ushort> selfTeam2 = new List<ushort>();
    List<AbsWarship> enemyTeam1 = new List<AbsWarship>();
    List<AbsWarship> enemyTeam2 = new List<AbsWarship>();
    /// <summary>
    /// ApplyChallenge sets this before its request, and ApplyEndChallenge sends it back with the
    /// result.
    /// </summary>
    int challengeEnemyId;
    bool isInitFinish;

    BattleController battleController
    {
        // Fetched from the player's handlers on every access rather than cached.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.PeakArena;
    }

    public void Init(Player oPlayer)
    {
        // The timer starts at 0, so until a search reply arrives the cooldown counts as elapsed.
        challengeCdTime = TimeManager.GetInstance().AddTime(0);
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public void ApplySeachPlayer()
    {
        PeakArenaAction.GetInstance().ApplySeachPlayer();
    }

    public void OnApplySeachPlayer(byte time, int cdTime, List<PeakArenaPlayerInfo> list)
    {
        challengeTime = time;
        challengeCdTime.currentTime = cdTime;
        arenaPlayerList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplySelfFleet()
    {
        PeakArenaAction.GetInstance().ApplySelfFleet();
    }

    public void OnApplySelfFleet(List<ushort> team1, List<ushort> team2)
    {
        // Stored by reference. The id getters return these same lists, so caller edits change what
        // ApplySaveSelfFleet sends.
        selfTeam1 = team1;
        selfTeam2 = team2;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplySaveSelfFleet(byte team)
    {
        // A team of 1 sends selfTeam1, and any other value sends selfTeam2.
        PeakArenaAction.GetInstance().ApplySaveSelfFleet(team, team == 1 ? selfTeam1 : selfTeam2);
    }

    /// <summary>
    /// 查看对手的两支舰队（CheckFleetTeam显示）
    /// </summary>
    public void ApplyCheckEnemyFleet(int playerId)
    {
        isArenaRanking = true;
        PeakArenaAction.GetInstance().ApplyCheckEnemyFleet(playerId);
    }

    public void ApplyChallenge(int playerRanking, int playerId)
    {
        // Only the ranking goes in the request, so the id is kept here for the end report and for
        // GetFightArenaPlayerInfo.
        challengeEnemyId = playerId;
        PeakArenaAction.GetInstance().ApplyChallenge(playerRanking);
    }

    public void OnApplyChallenge(List<AbsWarship> team1, List<AbsWarship> team2)
    {
        enemyTeam1 = team1;
        enemyTeam2 = team2;
        battleNums = 1;
        secondBattle = 0;
        battle_fleet_null = false;
        battleallfleet_null = false;
        issurrender = false;
        selfAliveWarShip.Clear();
        enemyAliveWarShip.Clear();
        // The mode is set before StartBattle, so the battle starts as a PeakArena battle.
        battleController.battleMode = BattleMode.PeakArena;
        // Example: the enemy has 0 + 0 ships, so no battle starts; the challenge is reported as
        // won and tip 40010 is shown.
        if (team1.Count + team2.Count > 0)
        {
            battleController.StartBattle();
        }
        else
        {
            ApplyEndChallenge(true);
            TipManager.GetInstance().ShowTip(40010, null, null, null, null);
        }
    }

    public void ApplyEndChallenge(bool isWin)
    {
        PeakArenaAction.GetInstance().ApplyEndChallenge(challengeEnemyId, isWin);
    }

    public void OnApplyEndChallenge(bool isWin, int diamond, int bestRanking, ushort pvpPoint, int gold)
    {
        isPlayerWin = isWin;
        gotDiamond = diamond;
        bestRainging = bestRanking;
        gotPvpPoint = pvpPoint;
        gotGold = gold;
        // The result fields are filled before the balance panel opens, so the panel can read them.
        PanelManager.GetInstance().ShowPanel(Config.ArenaFightBalancePanel, false, true);
    }

    public void OnApplyArenaPlayerRanking(List<PeakArenaPlayerInfo> list)
    {
        arenaPlayerRankingList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<ushort> getSelfWarShipidlistTeam1()
    {
        return selfTeam1;
    }

    public List<ushort> getSelfWarShipidlistTeam2()
    {
        return selfTeam2;
    }

    public List<AbsWarship> GetSelfWarshipListCorps1()
    {
        return GetShips(selfTeam1);
    }

    public List<AbsWarship> GetSelfWarshipListCorps2()
    {
        return GetShips(selfTeam2);
    }

    public List<AbsWarship> GetEnemyWarshipListCorps()
    {
        return enemyTeam1;
    }

    public List<AbsWarship> GetEnemyWarshipListCorps2()
    {
        return enemyTeam2;
    }

    List<AbsWarship> GetShips(List<ushort> ids)
    {
        List<AbsWarship> list = new List<AbsWarship>();
        foreach (ushort id in ids)
        {
            // An id of 0 is skipped without a lookup, and an unknown id is dropped, so positions
            // shift. Example: [5, 0, 7] with 7 unknown gives just ship 5.
            AbsWarship ship = id != 0 ? warshipController.GetWarship(id) : null;
            if (ship != null)
            {
                list.Add(ship);
            }
        }
        return list;
    }

    public List<PeakArenaPlayerInfo> GetArenaPlayerList()
    {
        return arenaPlayerList;
    }

    public List<PeakArenaPlayerInfo> GetArenaPlayerRankingList()
    {
        return arenaPlayerRankingList;
    }

    public PeakArenaPlayerInfo GetFightArenaPlayerInfo()
    {
        foreach (PeakArenaPlayerInfo info in arenaPlayerList)
        {
            if (info.playerId == challengeEnemyId)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// 两支舰队的总战力
    /// </summary>
    public int GetSelfArenaShipTeamFightPower()
    {
        ShipTeamList team = new ShipTeamList();
        // GetShips builds a new list, so AddRange does not change the stored id lists.
        List<AbsWarship> ships = GetSelfWarshipListCorps1();
        ships.AddRange(GetSelfWarshipListCorps2());
        for (int i = 0; i < ships.Count; i++)
        {
            ShipTeamPos pos = new ShipTeamPos();
            // Positions run across both fleets. Example: 3 ships in team 1 and 2 in team 2 get
            // positions 0 to 4.
            pos.pos = (byte)i;
            pos.ship = ships[i];
            team.TeamList.Add(pos);
        }
        return team.fightPower;
    }

    public bool IsNeedRedPoint()
    {
        // True only when the player has reached the level of open-info entry 34, has a challenge
        // count above 0, and the cooldown has run out.
        return GameManager.GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(34).lv
            && challengeTime > 0 && challengeCdTime.currentTime <= 0;
    }
}
