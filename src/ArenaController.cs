/*
 * Keeps the client-side arena state and drives the request/reply cycle. Each Apply method forwards
 * to ArenaAction, and the matching On method, called back with decoded reply data, replaces the
 * stored values and refreshes the current panel. The search list, own fleet IDs, enemy fleet
 * lists, ranking list, challenge count and CD time live here, and UI code reads them through the
 * getters. Init must run first, because later replies write into the CD time object it creates. A
 * challenge records the opponent ID, which is later sent with the battle result and used to find
 * that opponent's search entry.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClientNet;
/// <summary>
/// 竞技场控制器
/// </summary>
public class ArenaController : IHandler{
    #region 成员变量
    private List<ArenaPlayerInfo> arenaPlayerList = new List<ArenaPlayerInfo>();//玩家信息列表
    public List<ushort> selfWarshipIdList = new List<ushort>();//自己机队舰船ID列表
    List<ushort> enemyWarshipIdlist = new List<ushort>();//敌方机队舰船ID列表
    List<int> enemyShipFightPowerList = new List<int>();//敌方舰船战力列表
    List<int> enemyShipReformIdList = new List<int>();//敌方舰船改造ID列表
    List<int> enemyShipAwakenLevelList = new List<int>();//敌方舰船觉醒等级列表
    public int tmpChangeShipId;//临时变化舰船ID,只作用于ChallengeSelectShipListPanel
    List<AbsWarship> enemyWarshipList = new List<AbsWarship>();//敌方机队
    List<ArenaPlayerInfo> arenaPlayerRankingList = new List<ArenaPlayerInfo>();
    public ushort challengeTimePrice;//买一次挑战次数需要的钻石数
    /// <summary>
    /// These fields hold the results of the last finished challenge. OnApplyEndChallenge fills them
    /// and ArenaFightBalancePanel reads them; gotPvpPoint receives the kill count from the reply.
    /// </summary>
    public bool isPlayerWin;
    public int gotDiamond;
    public int bestRainging;
    public int gotGold;
    public ushort gotPvpPoint;

    private bool isInitFinish;
    private byte challengeTime;//挑战次数
    /// <summary>
    /// Created in Init. Replies only update its currentTime, so the same object stays in use.
    /// </summary>
    private MyTime challengeCdTime;//挑战CD时间
    private int challengeEnemyId;//挑战的对手ID
    public ShopGoodsForPlayer CurGoods;
    public bool isRobot;
    #endregion

    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    WarshipController warShipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    /// <summary>
    /// 获取控制器类型
    /// </summary>
    /// <returns></returns>
    public HandlerType GetHanderType()
    {
        return HandlerType.Arena;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(Player oPlayer)
    {
        // AddTime(0) creates the timer object that later replies update through currentTime.
        challengeCdTime = TimeManager.GetInstance().AddTime(0);
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    #region 请求搜索玩家
    /// <summary>
    /// 请求搜索玩家
    /// </summary>
    public void ApplySeachPlayer()
    {
        ArenaAction.GetInstance().ApplySeachPlayer();
    }
    /// <summary>
    /// 请求搜索玩家
    /// </summary>
    public void OnApplySeachPlayer(byte challengeTime, int challengeCdTime, List<ArenaPlayerInfo> arenaPlayerList)
    {
        this.challengeTime = challengeTime;
        this.challengeCdTime.currentTime = challengeCdTime;
        // The stored list is cleared and refilled rather than replaced, so references already
        // returned by GetArenaPlayerList stay current.
        this.arenaPlayerList.Clear();
        this.arenaPlayerList.AddRange(arenaPlayerList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 请求获取机队
    /// <summary>
    /// 请求获取机队  
    /// </summary>
    public void ApplySelfFleet()
    {
        ArenaAction.GetInstance().ApplySelfFleet();
    }
    /// <summary>
    /// 请求获取机队  
    /// </summary>
    public void OnApplySelfFleet(List<ushort> warshipIdList)
    {
        selfWarshipIdList.Clear();
        selfWarshipIdList.AddRange(warshipIdList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 请求改变机队
    /// <summary>
    /// 请求改变机队
    /// </summary>
    public void ApplyChangeSelfFleet(int changeShipId)
    {
        // Works on a copy: the stored fleet is not changed here, and only the edited list is sent.
        // If tmpChangeShipId is in the fleet, its slot gets the new ship; otherwise the new ship
        // is appended. Example: fleet [12, 7, 0, 0, 0] with tmp 7 and new 30 sends [12, 30, 0, 0,
        // 0]. With tmp 0, the first 0 slot is filled instead, giving [12, 7, 30, 0, 0].
        List<ushort> warshipIdList = new List<ushort>();
        warshipIdList.AddRange(selfWarshipIdList);
        if (selfWarshipIdList.Contains((ushort)tmpChangeShipId))
        {
            int index= selfWarshipIdList.IndexOf((ushort)tmpChangeShipId);
            warshipIdList[index] = (ushort)changeShipId;
        }
        else
        {
            warshipIdList.Add((ushort)changeShipId);
        }
        ArenaAction.GetInstance().ApplyChangeSelfFleet(warshipIdList);
       
    }
    /// <summary>
    /// 请求改变机队
    /// </summary>
    public void ApplySaveSelfFleet()
    {
        // Sends the stored fleet unchanged.
        ArenaAction.GetInstance().ApplyChangeSelfFleet(selfWarshipIdList);
    }
    #endregion

    #region 请求查看机队
    /// <summary>
    /// 请求查看机队
    /// </summary>
    public void ApplyCheckEnemyFleet(int playerRanking)
    {
        ArenaAction.GetInstance().ApplyCheckEnemyFleet(playerRanking);
    }
    /// <summary>
    /// 请求查看机队
    /// </summary>
    public void OnApplyCheckEnemyFleet(List<ushort> warshipIdList, List<int> fightPowerList, 
        List<int> reformIdList,
        List<int> awakenLevelList)
    {
        // The four enemy lists are replaced together, so they stay index-aligned per ship.
        enemyWarshipIdlist.Clear();
        enemyWarshipIdlist.AddRange(warshipIdList);

        enemyShipFightPowerList.Clear();
        enemyShipFightPowerList.AddRange(fightPowerList);

        enemyShipReformIdList.Clear();
        enemyShipReformIdList.AddRange(reformIdList);

        enemyShipAwakenLevelList.Clear();
        enemyShipAwakenLevelList.AddRange(awakenLevelList);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 请求挑战
    /// <summary>
    /// 请求挑战 
    /// </summary>
    public void ApplyChallenge(int playerRanking,int playerId)
    {
        // Kept for the end-of-battle report and for GetFightArenaPlayerInfo.
        challengeEnemyId = playerId;
        ArenaAction.GetInstance().ApplyChallenge(playerRanking);   
    }
    
    /// <summary>
    /// 请求挑战 
    /// </summary>
    public void OnApplyChallenge(List<AbsWarship> shipList,bool tIsRobot)
    {
        enemyWarshipList.Clear();

        // The battle mode is set before either branch, including the case with no ships.
        battleController.battleMode = BattleMode.ArenaFight;
        isRobot = tIsRobot;
        // An empty enemy fleet skips the battle: a win is reported at once and a tip is shown
        // instead.
        if (shipList.Count > 0)
        {
            enemyWarshipList.AddRange(shipList);
            battleController.StartBattle();
        }
        else
        {
            ApplyEndChallenge(true);
            TipManager.GetInstance().ShowTip(40010,null,null,null,null);
        }
    }
    #endregion

    #region 完成一场战斗,将战报和战斗结果发给服务器
    /// <summary>
    /// 完成一场战斗,将战报和战斗结果发给服务器
    /// </summary>
    public void ApplyEndChallenge(bool isPlayerWin)
    {
        ArenaAction.GetInstance().ApplyEndChallenge(challengeEnemyId, isPlayerWin);
    }
    /// <summary>
    /// 完成一场战斗,将战报和战斗结果发给服务器
    /// </summary>
    public void OnApplyEndChallenge(bool isPlayerWin, int diamond,int bestRanking, ushort pvpPoint,int gold)
    {
        this.isPlayerWin = isPlayerWin;
        gotDiamond = diamond;
        bestRainging = bestRanking;
        gotPvpPoint = pvpPoint;
        gotGold = gold;
        // The balance panel reads the fields set above, so they are assigned before it is shown.
        PanelManager.GetInstance().ShowPanel(Config.ArenaFightBalancePanel, false, true);
    }
    #endregion

    #region 请求花钻石买挑战次数所需钻石
    /// <summary>
    /// 请求花钻石买挑战次数
    /// </summary>
    public void ApplyChallegeTimeDiamond()
    {
        ArenaAction.GetInstance().ApplyChallegeTimeDiamond();
    }
    /// <summary>
    /// 请求花钻石买挑战次数
    /// </summary>
    public void OnApplyChallegeTimeDiamond(ushort diamond)
    {
        challengeTimePrice = diamond;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 请求花钻石买挑战次数
    /// <summary>
    /// 请求花钻石买挑战次数
    /// </summary>
    public void ApplyBuyingChallegeTime()
    {
        ArenaAction.GetInstance().ApplyBuyingChallegeTime();
    }
    /// <summary>
    /// 请求花钻石买挑战次数
    /// </summary>
    public void OnApplyBuyingChallegeTime(byte count)
    {
        challengeTime = count;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 请求查看全服竞技场排行榜
    /// <summary>
    /// 请求查看全服竞技场排行榜
    /// </summary>
    public void ApplyArenaPlayerRanking()
    {
        ArenaAction.GetInstance().ApplyArenaPlayerRanking();
    }
    /// <summary>
    /// 请求查看全服竞技场排行榜
    /// </summary>
    public void OnApplyArenaPlayerRanking(List<ArenaPlayerInfo> arenaPlayerRankingList)
    {
        this.arenaPlayerRankingList.Clear();
        this.arenaPlayerRankingList.AddRange(arenaPlayerRankingList);
        PanelManager.GetInstance().RefrushCurrentPanel();

    }
    #endregion

    #region 请求花钻石获得挑战CD
    /// <summary>
    /// 请求花钻石获得挑战CD
    /// </summary>
    public void ApplyBuyingChallengeCdTime()
    {
        ArenaAction.GetInstance().ApplyBuyingChallengeCdTime();
    }
    public void OnApplyBuyingChallengeCdTime(int challengeCdTime)
    {
        this.challengeCdTime.currentTime = challengeCdTime;
        PanelManager.GetInstance().RefrushCurrentPanel();

    }
    #endregion

    #region 数据获取接口
    public ArenaPlayerInfo GetFightArenaPlayerInfo()
    {
        // Searches the last search result for the current opponent. Returns null when no entry
        // matches, for example before any challenge or after a new search that no longer lists
        // that player.
        foreach (ArenaPlayerInfo item in arenaPlayerList)
        {
            if (item.playerId == challengeEnemyId)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// This getter and the ones below return the stored lists themselves, so callers see later
    /// updates and any change they make alters controller state.
    /// </summary>
    public List<ArenaPlayerInfo> GetArenaPlayerList()
    {
        return arenaPlayerList;
    }

    public byte GetChallengeTime()
    {
        return challengeTime;
    }

    public MyTime GetChallengeCdTime()
    {
        return challengeCdTime;
    }

    public List<ushort> GetSelfWarshipIdList()
    {
        return selfWarshipIdList;
    }

    public List<ushort> GetEnemyWarshipIdlist()
    {
        return enemyWarshipIdlist;
    }

    public List<int> GetEnemyShipFightPowerList()
    {
        return enemyShipFightPowerList;
    }

    public List<int> GetEnemyShipReformIdList()
    {
        return enemyShipReformIdList;
    }

    public List<int> GetEnemyShipAwakenLevelList()
    {
        return enemyShipAwakenLevelList;
    }

    public List<AbsWarship> GetEnemyWarshipList()
    {
        return enemyWarshipList;
    }

    public List<ArenaPlayerInfo> GetArenaPlayerRankingList()
    {
        return arenaPlayerRankingList;
    }

    public ShipTeamList GetSelfArenaShipTeamList()
    {
        ShipTeamList arenaTeam = new ShipTeamList();

        // Builds a new team on each call. Slot i holds the ship looked up by the i-th ID, and only
        // slot 0 is marked as the main ship.
        for (int i = 0; i < selfWarshipIdList.Count; i++)
        {
            ShipTeamPos shipPos = new ShipTeamPos();
            shipPos.pos = (byte)i;

            //根据id找到舰船
            shipPos.ship = warShipController.GetWarship(selfWarshipIdList[i]);

            if (i == 0)
            {
                shipPos.isMainShip = true;
            }

            arenaTeam.TeamList.Add(shipPos);
        }

        return arenaTeam;
    }

    public bool IsNeedRedPoint()
    {
        // The red point shows only when the player's level reaches the open level of entry 4, at
        // least one challenge remains, and the CD has run out (currentTime at or below 0).
        if (GameManager.GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(4).lv)
        {
            if (challengeTime > 0 && challengeCdTime.currentTime <= 0)
            {
                return true;
            }
        }

        return false;
    }

    public int GetSelfArenaShipTeamFightPower()
    {
        // Fight power comes from a freshly built team on every call.
        ShipTeamList arenaTeam = this.GetSelfArenaShipTeamList();
        return arenaTeam.fightPower;
    }
    #endregion
}
