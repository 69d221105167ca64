/*
 * Holds the client-side state of the warship awaken challenge for one player: the stage, remaining
 * tries, fight result, rewards and exchange shop lists per shop level. Each Apply method only
 * forwards a request through WarShipAwakenChallengeAction. The matching On method stores the
 * server reply here and then refreshes the open panel or shows the result panel. Battle code reads
 * the enemy list and the position-to-HP table through the getters, which return the stored objects
 * themselves, so changes made by callers land in this state.
 */
using System.Collections.Generic;

/// <summary>
/// 战舰觉醒挑战（HandlerType.AwakenChallenge）：当前关卡与敌舰队、战败复活时敌船剩余血量、兑换商店
/// </summary>
public class WarShipAwakenChallengeController : IHandler
{
    private Player player;
    public byte CurStage;               //当前关卡
    public byte RemainTimes;            //剩余挑战次数
    public byte CurShopLevel;
    public bool BattleInRebornState;    //战败等待复活
    public bool PayForReborn;           //付费复活后继续战斗
    public bool FightResultWin;
    public List<RewardData> rewardList = new List<RewardData>();

    private List<AbsWarship> enemyShipList = new List<AbsWarship>();
    private Dictionary<int, int> positionToHp = new Dictionary<int, int>();     //编队位置 → 剩余血量万分比
    private Dictionary<byte, List<AwakenExchangeShopItemWarp>> shopTable = new Dictionary<byte, List<AwakenExchangeShopItemWarp>>();

    public HandlerType GetHanderType()
    {
        return HandlerType.AwakenChallenge;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        // Reports ready at once, since nothing is loaded during Init; data arrives only after
        // ApplyAllAwakenChallengeData is called.
        return true;
    }

    public void ApplyAllAwakenChallengeData()
    {
        WarShipAwakenChallengeAction.GetInstance().ApplyAllData();
    }

    public void OnApplyAllAwakenChallengeData(byte stage, byte remainTimes, List<AbsWarship> enemyList)
    {
        CurStage = stage;
        RemainTimes = remainTimes;
        enemyShipList = enemyList;
        // A newly loaded stage starts with no recorded enemy HP, so HP left from an earlier stage
        // is not carried over.
        positionToHp.Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<AbsWarship> GetCurrentFightEnemyShipList()
    {
        return enemyShipList;
    }

    public Dictionary<int, int> GetPositionToHPTabel()
    {
        return positionToHp;
    }

    /// <summary>
    /// 申请结算胜利
    /// </summary>
    public void ApplyAwakenChallengeFightResult()
    {
        WarShipAwakenChallengeAction.GetInstance().ApplyFightResult(CurStage, FightResultWin);
    }

    public void OnApplyAwakenChallengeFightResult(byte stage, byte remainTimes, List<RewardData> rewards)
    {
        CurStage = stage;
        RemainTimes = remainTimes;
        rewardList = rewards;
        // Leaves the reborn-waiting state before the result panel opens.
        BattleInRebornState = false;
        OnShowAwakenChallengeFightResult();
    }

    /// <summary>
    /// 显示结算界面
    /// </summary>
    public void OnShowAwakenChallengeFightResult()
    {
        BattleInRebornState = false;
        PanelManager.GetInstance().ShowPanel(Config.AwakenChallengeBalancePanel, false, true);
    }

    public void ApplyAwakenShopItemList(byte shopLevel)
    {
        WarShipAwakenChallengeAction.GetInstance().ApplyShopItemList(shopLevel);
    }

    public void OnApplyAwakenShopItemList(byte shopLevel, List<AwakenExchangeShopItemWarp> list)
    {
        // Replaces any list already cached for this shop level.
        shopTable[shopLevel] = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<AwakenExchangeShopItemWarp> GetAwakenChallengeExchangeInfoListByShopLevel(byte shopLevel)
    {
        List<AwakenExchangeShopItemWarp> list;
        // Null means the list for this level has not been received yet.
        return shopTable.TryGetValue(shopLevel, out list) ? list : null;
    }

    public bool isNeedRedDot()
    {
        return RemainTimes > 0;
    }
}
