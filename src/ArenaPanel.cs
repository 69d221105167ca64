/*
 * Shows the arena screen for either the normal or the peak arena, chosen by
 * PeakArenaController.enterPeakArena. Refresh reads rank, challenge count, cooldown, fight power
 * and opponents from the active controller, then fills five fleet slots from the chosen ship id
 * list, the arena shop and the ship group. Only the normal arena also shows the prices and the
 * viewed enemy fleet. Show only requests the arena shop list, and the buy buttons check diamonds
 * locally before sending their requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 竞技场面板（巅峰对决共用：PeakArenaPanel）
/// </summary>
public class ArenaPanel : BasePanel
{
    //竞技场商店
    public const byte ArenaShopType = 2;

    public UILabel label_rank;
    public UILabel label_times;
    public UILabel label_cd;
    public UILabel label_fightPower;
    //竞技场积分，买挑战次数、清CD的钻石价
    public UILabel label_point;
    public UILabel label_timePrice;
    public UILabel label_cdPrice;
    public UIGrid playerGrid;
    //查看的对手舰队
    public UIGrid enemyGrid;
    public UIGrid fleetGrid;
    public UIGrid storeGrid;
    public ArenaShipItemGroup shipGroup;
    UIItemListPool playerPool = new UIItemListPool();
    UIItemListPool fleetPool = new UIItemListPool();
    UIItemListPool storePool = new UIItemListPool();
    UIItemListPool enemyPool = new UIItemListPool();
    /// <summary>
    /// Init sets this through the virtual SetInstance, which a subclass can override to register
    /// itself elsewhere.
    /// </summary>
    static ArenaPanel instance;

    protected ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }

    protected PeakArenaController peakarenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController; }
    }

    public static ArenaPanel GetInstance()
    {
        return instance;
    }

    protected virtual void SetInstance()
    {
        instance = this;
    }

    public override IEnumerator Init()
    {
        SetInstance();
        playerPool.Init("ArenaPlayerItem", 0, playerGrid.gameObject);
        fleetPool.Init("ArenaFleetItem", 5, fleetGrid.gameObject);
        storePool.Init(Config.ArenaStoreItem, 0, storeGrid.gameObject);
        enemyPool.Init("ArenaFleetItem", 0, enemyGrid.gameObject);
        shipGroup.Init();
        yield break;
    }

    public override IEnumerator Show()
    {
        ShopAction.GetInstance().ApplyShopList(ArenaShopType);
        yield break;
    }

    public override void Refresh()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        WarshipController warshipController = player.GetHandler(HandlerType.WARSHIP) as WarshipController;
        ShopController shopController = player.GetHandler(HandlerType.Shop) as ShopController;
        List<ushort> fleet;
        // The peak branch does not set the price labels or the enemy grid.
        if (peakarenaController.enterPeakArena)
        {
            label_rank.text = player.peakArenaRanking.ToString();
            label_times.text = peakarenaController.challengeTime.ToString();
            // The cooldown is shown in whole seconds because the int cast truncates, so 12.8 shows
            // as 12.
            label_cd.text = ((int)peakarenaController.challengeCdTime.currentTime).ToString();
            label_fightPower.text = peakarenaController.GetSelfArenaShipTeamFightPower().ToString();
            playerPool.Refresh(peakarenaController.GetArenaPlayerList(), "SetItemValue");
            // A teamgroupid of 1 shows team 1, and any other value shows team 2.
            fleet = peakarenaController.teamgroupid == 1 ? peakarenaController.getSelfWarShipidlistTeam1() : peakarenaController.getSelfWarShipidlistTeam2();
        }
        else
        {
            label_rank.text = player.arenaRanking.ToString();
            label_times.text = arenaController.GetChallengeTime().ToString();
            label_cd.text = ((int)arenaController.GetChallengeCdTime().currentTime).ToString();
            label_fightPower.text = arenaController.GetSelfArenaShipTeamFightPower().ToString();
            playerPool.Refresh(arenaController.GetArenaPlayerList(), "SetItemValue");
            fleet = arenaController.GetSelfWarshipIdList();
            label_timePrice.text = arenaController.challengeTimePrice.ToString();
            label_cdPrice.text = Config.ResetArenaCdTimeCost.ToString();
            List<ushort> enemyIds = arenaController.GetEnemyWarshipIdlist();
            List<int> enemyPowers = arenaController.GetEnemyShipFightPowerList();
            // There is one enemy slot per id, and the power list is read at the same index, so it
            // must be at least as long as the id list.
            List<GameObject> enemySlots = enemyPool.Refresh(enemyIds.Count);
            for (int i = 0; i < enemySlots.Count; i++)
            {
                enemySlots[i].GetComponent<ArenaFleetItem>().SetEnemy(i, enemyIds[i], enemyPowers[i]);
            }
        }
        label_point.text = player.pvpPoint.ToString();
        // There are always five slots, and missing or zero ids give empty slots; a fleet of [3, 0]
        // fills slot 0 and leaves slots 1 to 4 empty.
        List<GameObject> slots = fleetPool.Refresh(5);
        for (int i = 0; i < slots.Count; i++)
        {
            AbsWarship ship = i < fleet.Count && fleet[i] != 0 ? warshipController.GetWarship(fleet[i]) : null;
            slots[i].GetComponent<ArenaFleetItem>().SetItem(i, ship);
        }
        // The shop rows come from whatever list the shop controller currently holds, which Show
        // requests for shop type 2.
        storePool.Refresh(shopController.Shop_GoodsList, "SetItemValue");
        shipGroup.Refresh();
    }

    /// <summary>
    /// 购买商店物品
    /// </summary>
    public void Buy(ShopGoodsForPlayer goods)
    {
        // Sends the goods' shop type, slot position and id with the buy request.
        ShopAction.GetInstance().BuyShopGoods(goods.shopType, goods.Pos, goods.id, 0);
    }

    public void SelectTeam1()
    {
        // The team choice is stored on the peak controller, so the redraw and later refreshes pick
        // it up.
        peakarenaController.teamgroupid = 1;
        Refresh();
    }

    public void SelectTeam2()
    {
        peakarenaController.teamgroupid = 2;
        Refresh();
    }

    public void RefreshPlayer()
    {
        // Requests new opponents from whichever arena is currently active.
        if (peakarenaController.enterPeakArena)
        {
            peakarenaController.ApplySeachPlayer();
        }
        else
        {
            arenaController.ApplySeachPlayer();
        }
    }

    /// <summary>
    /// 买挑战次数：先问价（label_timePrice），SureBuyChallengeTime确认购买
    /// </summary>
    public void BuyChallengeTime()
    {
        // Only asks for the price; the actual purchase happens in SureBuyChallengeTime.
        arenaController.ApplyChallegeTimeDiamond();
    }

    public void SureBuyChallengeTime()
    {
        // Compares against the price last fetched into challengeTimePrice, and too few diamonds
        // opens the recharge tip instead of buying.
        if (GameManager.GetInstance().GetPlayer().Diamond < arenaController.challengeTimePrice)
        {
            TipManager.GetInstance().ShowRechargeTip();
            return;
        }
        arenaController.ApplyBuyingChallegeTime();
        // The price is requested again after each purchase, so challengeTimePrice and its label
        // are refetched.
        arenaController.ApplyChallegeTimeDiamond();
    }

    /// <summary>
    /// 花钻石清挑战CD（价格Config.ResetArenaCdTimeCost，见label_cdPrice）
    /// </summary>
    public void BuyChallengeCdTime()
    {
        // Runs the same local diamond check, here against the fixed config cost shown in
        // label_cdPrice.
        if (GameManager.GetInstance().GetPlayer().Diamond < Config.ResetArenaCdTimeCost)
        {
            TipManager.GetInstance().ShowRechargeTip();
            return;
        }
        arenaController.ApplyBuyingChallengeCdTime();
    }
}
