/*
 * Keeps the client state for two climbing towers and forwards requests to ClimbingAction, stamping
 * each request with the currently viewed tower from checkTower. Replies come back through the On*
 * methods and SetReward, which store lists, start the climbing battle or open the balance panel.
 * ClimbingAction also writes some public fields here directly. allyData and axisData are created
 * once and get types 1 and 2 in Init; GetCurrentClimbingData picks between them by checkTower. The
 * self-ship list is the editable selection: panels change it, and ApplySaveSelfClimbingShips sends
 * its ids back.
 */
using System.Collections.Generic;

/// <summary>
/// 爬塔（竞技考核）控制器
/// </summary>
public class ClimbingController : IHandler
{
    //当前查看的塔 1同盟 2轴心
    public int checkTower = 1;
    //排行 0功勋 1同盟通关 2轴心通关
    public int checkRanking;
    public int selectWarshipIndex;
    public int checkDrinkingIndex;
    public byte tmpFightGroup;
    //福将（援助的冠军战舰）
    public int championShipId;
    //255为不限次数
    public int championCanHelpCount;
    public int championFightPower;
    public bool isRewardBuff;
    public bool isBalanceReward;
    public ClimbingChampionInfo climbingChampionInfo;
    public ClimbingPlayerInfo selfClimbingInfo;
    public ClimbingFightResult fightResult = new ClimbingFightResult();
    public ClimbingBuffInfo checkClimbingBuffInfo;

    ClimbingData allyData = new ClimbingData();
    ClimbingData axisData = new ClimbingData();
    List<ClimbingEnemyData> enemyDataList = new List<ClimbingEnemyData>();
    List<AbsWarship> selfShipList = new List<AbsWarship>();
    List<AbsWarship> enemyShipList = new List<AbsWarship>();
    List<ClimbingPlayerInfo> rankPlayerList = new List<ClimbingPlayerInfo>();
    List<ClimbingBuffInfo> buffInfoList = new List<ClimbingBuffInfo>();
    List<RewardData> rewardList = new List<RewardData>();
    bool initFinish;

    WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.CLIMBING_TOWER;
    }

    public void Init(Player oPlayer)
    {
        // The tower types are set locally rather than read from the server, using the same 1 and 2
        // values as checkTower.
        allyData.climbingTowerType = 1;
        axisData.climbingTowerType = 2;
        initFinish = true;
    }

    public bool IsEnd()
    {
        return initFinish;
    }

    #region 申请
    public void ApplyClimbingData()
    {
        ClimbingAction.GetInstance().ApplyClimbingData();
    }

    public void ApplyClimbingEnemy()
    {
        ClimbingAction.GetInstance().ApplyClimbingEnemy((byte)checkTower);
    }

    public void ApplySelfClimbingShip()
    {
        ClimbingAction.GetInstance().ApplySelfClimbingShip((byte)checkTower);
    }

    public void ApplySaveSelfClimbingShips()
    {
        // Null slots are skipped, so only filled slots are saved, and each ship id is narrowed to
        // UInt16 for the wire.
        List<ushort> ids = new List<ushort>();
        foreach (AbsWarship ship in selfShipList)
        {
            if (ship != null)
            {
                ids.Add((ushort)ship.id);
            }
        }
        ClimbingAction.GetInstance().ApplySaveSelfClimbingShips((byte)checkTower, ids);
    }

    public void ApplyFight(byte fightGroup)
    {
        ClimbingAction.GetInstance().ApplyFight((byte)checkTower, fightGroup);
    }

    public void ApplyEndFight(bool isWin, byte stars, bool isJumpFight)
    {
        ClimbingAction.GetInstance().ApplyEndFight((byte)checkTower, isWin, stars, isJumpFight);
    }

    public void ApplyChampionInfo()
    {
        ClimbingAction.GetInstance().ApplyChampionInfo((byte)checkTower);
    }

    public void ApplyRecruitChampion()
    {
        ClimbingAction.GetInstance().ApplyRecruitChampion((byte)checkTower, (byte)checkDrinkingIndex);
    }

    public void ApplyCheckBuffItem()
    {
        // checkClimbingBuffInfo must already be set, for example by ClimbingBuffItem.OnClick. It
        // is cleared and isRewardBuff is dropped right after sending, before any reply arrives.
        ClimbingAction.GetInstance().ApplyCheckBuffItem((byte)checkTower, (byte)checkClimbingBuffInfo.index);
        checkClimbingBuffInfo = null;
        isRewardBuff = false;
    }

    public void ApplyClearStageRanking()
    {
        ClimbingAction.GetInstance().ApplyClearStageRanking((byte)checkTower);
    }
    #endregion

    #region 数据
    public ClimbingData GetAllyClimbingData()
    {
        return allyData;
    }

    public ClimbingData GetAxisClimbingData()
    {
        return axisData;
    }

    public ClimbingData GetCurrentClimbingData()
    {
        // Any checkTower value other than 2 selects the ally tower.
        return checkTower == 2 ? axisData : allyData;
    }

    public List<ClimbingEnemyData> GetClimbingEnemyDataList()
    {
        return enemyDataList;
    }

    /// <summary>
    /// 自己的出战战舰（可被界面修改后保存）
    /// </summary>
    public List<AbsWarship> GetSelfClimbingShipList()
    {
        return selfShipList;
    }

    public void SetSelfClimbingShipList(List<ushort> ids)
    {
        selfShipList.Clear();
        foreach (ushort id in ids)
        {
            // The champion ship gets a new instance only while it still has help left. Otherwise,
            // and for all other ids, the player's own ship is looked up, and ids with no result
            // are dropped.
            AbsWarship ship = id == championShipId && championCanHelpCount > 0 ? warshipController.NewWarShip(id) : warshipController.GetWarship(id);
            if (ship != null)
            {
                selfShipList.Add(ship);
            }
        }
    }

    /// <summary>
    /// 可选的战舰：本塔阵营的国家，且不在出战列表中
    /// </summary>
    public List<AbsWarship> GetWarShipList()
    {
        List<AbsWarship> list = new List<AbsWarship>();
        foreach (AbsWarship ship in warshipController.GetWarshipList(true))
        {
            NationType nation = (NationType)ship.warshipInfo.nationality;
            // GERMANY and JAPAN count as axis, and every other nation counts as ally.
            bool isAxis = nation == NationType.GERMANY || nation == NationType.JAPAN;
            // Ships already in selfShipList are left out, so the same ship cannot be offered
            // twice.
            if (isAxis == GetCurrentClimbingData().IsAxis && !selfShipList.Contains(ship))
            {
                list.Add(ship);
            }
        }
        return list;
    }

    public List<AbsWarship> GetBattleShipList()
    {
        // This returns a new list without null slots, so changing it does not alter the stored
        // selection.
        List<AbsWarship> list = new List<AbsWarship>();
        foreach (AbsWarship ship in selfShipList)
        {
            if (ship != null)
            {
                list.Add(ship);
            }
        }
        return list;
    }

    public List<AbsWarship> GetEnemyClimbingShipList()
    {
        return enemyShipList;
    }

    public List<ClimbingPlayerInfo> GetClimbingRankPlayerList()
    {
        return rankPlayerList;
    }

    public List<ClimbingBuffInfo> GetClimbingBuffInfoList()
    {
        return buffInfoList;
    }

    public List<RewardData> GetClimbingRewardList()
    {
        return rewardList;
    }

    public bool IsNeedRedPoint()
    {
        // The red point shows when either tower needs one.
        return allyData.IsNeedRedPoint() || axisData.IsNeedRedPoint();
    }
    #endregion

    #region 回应
    public void OnApplyFight(List<AbsWarship> enemyList)
    {
        // The enemy list is stored before StartBattle runs, with the battle mode set to
        // ClimbingTower.
        enemyShipList = enemyList;
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        battleController.battleMode = BattleMode.ClimbingTower;
        battleController.StartBattle();
    }

    public void OnApplyEndFight(ClimbingFightResult result)
    {
        fightResult = result;
        PanelManager.GetInstance().ShowPanel(Config.ClimbingFightBalancePanel, false, true);
    }

    /// <summary>
    /// 通关5关后可选福将加成，并领取阶段奖励
    /// </summary>
    public void SetReward(List<ClimbingBuffInfo> buffList, List<RewardData> rewards)
    {
        buffInfoList = buffList;
        rewardList = rewards;
        // The flags follow the list sizes: an empty buff list clears isRewardBuff, and an empty
        // reward list clears isBalanceReward.
        isRewardBuff = buffList.Count > 0;
        isBalanceReward = rewards.Count > 0;
    }

    public void OnApplyClimbingEnemy(List<ClimbingEnemyData> list)
    {
        enemyDataList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyRanking(List<ClimbingPlayerInfo> list, ClimbingPlayerInfo self)
    {
        rankPlayerList = list;
        selfClimbingInfo = self;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
}
