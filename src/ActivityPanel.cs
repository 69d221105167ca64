/*
 * Activity screen. Show requests the open activity list, and Refresh rebuilds the left-hand
 * buttons from the pool, wiring each to OnClickActivity. If the current type is no longer open,
 * Refresh selects the first one and requests its data, then calls RefreshView. RefreshView shows
 * the type's own page when groupNames has one, creating and caching it in groupList on first use.
 * Otherwise it shows the generic reward-tier view when the controller holds tiers for the type.
 * viewType is the selection shared by all these steps, and subclasses set panelType to switch the
 * button prefab and type list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动界面: the open activities on the left, the page of the chosen one on the right
/// (its AbsActivityItemGroup, or the reward tiers of the level/building/star/arena rewards)
/// </summary>
public class ActivityPanel : BasePanel
{
    /// <summary>有自己页面的活动: 页面预设名</summary>
    static readonly Dictionary<ActivityType, string> groupNames = new Dictionary<ActivityType, string>
    {
        { ActivityType.SEVEN_DAY, "SevenDayRewardItemGroup" }, { ActivityType.Regression_SEVEN_DAY, "RegressionRewardPanel" },
        { ActivityType.SLOT_MACHINE, "SlotMachineItemGroup" }, { ActivityType.FRUIT_MACHINE, "TurntableItemGroup" },
        { ActivityType.PURCHASE_FRIST, "PurchaseFristItemGroup" }, { ActivityType.GROWTH_FUND, "FundPanel" },
        { ActivityType.VIP_GIFT, "VipGiftItemGroup" }, { ActivityType.VIP_EXP, "VipExpItem" },
        { ActivityType.MONTH_CARD, "YueKaItemGroup" }, { ActivityType.MONTH_ITEM_CARD, "DaojuYuekaItemGroup" },
        { ActivityType.Diamond_Weekly_Cared, "WeelyCaredItemGroup" }, { ActivityType.MONTH_CHECK, "MonthCheckGroup" },
        { ActivityType.TIRO, "TiroActivityItemGroup" }, { ActivityType.CLAIM_ENERGY, "DrinkItemGroup" },
        { ActivityType.CLAIM_PRESTIGE, "AwardMedalItemGroup" }, { ActivityType.OPEN_BOXES, "OpenBoxItemGroup" },
    };

    /// <summary>
    /// GrowUp picks a different button prefab and type list and is passed on to each button. Any
    /// other value tags buttons as BASE.
    /// </summary>
    public ActivityController.ActivityPanelType panelType = ActivityController.ActivityPanelType.Activity;
    public UIGrid grid;
    public GameObject groupParent;
    /// <summary>奖励档位页</summary>
    public GameObject rewardView;
    public UILabel labTier;
    public UIGrid rewardGrid;
    public GameObject claimButton;
    public GameObject buyGiftTipObj;
    public UILabel labGiftPrice;

    private UIItemListPool openItemPool = new UIItemListPool();
    private UIItemListPool rewardPool = new UIItemListPool();
    private List<AbsActivityItemGroup> groupList = new List<AbsActivityItemGroup>();
    /// <summary>
    /// Starts at NONE so that the first Refresh selects the first open type.
    /// </summary>
    private ActivityType viewType = ActivityType.NONE;
    /// <summary>
    /// Holds the VIP level between OnShowBuyGiftTip and OnBuyVipGift.
    /// </summary>
    private byte giftVipLv;

    ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }

    public override IEnumerator Init()
    {
        string item = panelType == ActivityController.ActivityPanelType.GrowUp ? Config.ActivityGrowUpOpenItem : Config.ActivityOpenItem;
        openItemPool.Init(item, 0, grid.gameObject);
        rewardPool.Init(Config.RewardItem, 0, rewardGrid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        activityController.ApplyOpenActivityList();
        yield break;
    }

    /// <summary>
    /// The GrowUp panel takes the grow-up list. Otherwise the controller's curActivityPanelType
    /// picks between the ZCG list and the normal list.
    /// </summary>
    List<byte> GetTypeList()
    {
        ActivityController c = activityController;
        if (panelType == ActivityController.ActivityPanelType.GrowUp)
            return c.GetOpenGrowUpActivityList();
        if (c.curActivityPanelType == ActivityController.ActivityPanelType.ZCG)
            return c.GetShowOpenZCGActivityList();
        return c.GetShowOpenActivityList();
    }

    public override void Refresh()
    {
        base.Refresh();
        List<byte> types = GetTypeList();
        List<GameObject> items = openItemPool.Refresh(types.Count);
        for (int i = 0; i < types.Count; i++)
        {
            ActivityOpenItem openItem = items[i].GetComponent<ActivityOpenItem>();
            // Rows without an ActivityOpenItem are skipped.
            if (openItem == null)
                continue;
            // An existing UIButtonMessage is reused, so rows reused across refreshes do not get a
            // second component.
            UIButtonMessage message = items[i].GetComponent<UIButtonMessage>() ?? items[i].AddComponent<UIButtonMessage>();
            message.target = gameObject;
            message.functionName = "OnClickActivity";
            openItem.panelType = panelType == ActivityController.ActivityPanelType.GrowUp ? panelType : ActivityController.ActivityPanelType.BASE;
            openItem.SetItemType(types[i]);
        }
        grid.Reposition();
        // The selection stays while its type is still open. Otherwise the first open type is
        // selected and its data requested, so from NONE with types [5, 9] the view moves to 5. An
        // empty list leaves viewType unchanged.
        if (!types.Contains((byte)viewType) && types.Count > 0)
        {
            viewType = (ActivityType)types[0];
            RequestData(viewType);
        }
        // Runs on every refresh, even while a data request is still pending.
        RefreshView();
    }

    void RefreshView()
    {
        AbsActivityItemGroup current = null;
        // Only types in groupNames get their own page. Others, such as PLAYER_LEVEL, fall back to
        // the reward view below.
        if (groupNames.ContainsKey(viewType))
            current = GetActivityItemGroup(viewType);
        foreach (AbsActivityItemGroup group in groupList)
        {
            // Every cached page other than the current one is hidden.
            if (group != current)
                NGUITools.SetActive(group.gameObject, false);
        }
        if (current != null)
        {
            NGUITools.SetActive(current.gameObject, true);
            current.Refresh();
        }
        List<ActivityRewardData> tiers = activityController.GetActivityRewardData((byte)viewType);
        // The reward view shows only when there is no page and the controller returns tiers. If
        // both are missing, the right side shows nothing.
        rewardView.SetActive(current == null && tiers != null);
        if (current == null && tiers != null)
            RefreshRewardView(tiers);
    }

    /// <summary>
    /// Reuses a cached page of the same type. Otherwise it loads the prefab named in groupNames,
    /// adds it under groupParent, calls Init once and caches it. The type must be a key in
    /// groupNames.
    /// </summary>
    AbsActivityItemGroup GetActivityItemGroup(ActivityType type)
    {
        foreach (AbsActivityItemGroup group in groupList)
        {
            if (group.GetActivityType() == type)
                return group;
        }
        GameObject prefab = ResManager.LoadExist(Config.ComponentItemPath + groupNames[type]) as GameObject;
        AbsActivityItemGroup itemGroup = NGUITools.AddChild(groupParent, prefab).GetComponent<AbsActivityItemGroup>();
        itemGroup.Init();
        groupList.Add(itemGroup);
        return itemGroup;
    }

    /// <summary>第一档可领取的, 否则第一档未完成的</summary>
    ActivityRewardData GetShowTier(List<ActivityRewardData> tiers)
    {
        // Same rule as ActiveRrewardController.GetNext: the first claimable tier first, otherwise
        // the first tier with state 0.
        ActivityRewardData data = tiers.Find(d => d.IsNewClaim);
        return data != null ? data : tiers.Find(d => d.gotReward == 0);
    }

    void RefreshRewardView(List<ActivityRewardData> tiers)
    {
        ActivityRewardData data = GetShowTier(tiers);
        // The label shows the tier's own condition from GetNeed, not always the price.
        labTier.text = data == null ? string.Empty : GetNeed(data).ToString();
        rewardPool.Refresh(data == null ? new List<RewardData>() : data.rewardList, "SetItemValue");
        rewardGrid.Reposition();
        // The claim button shows only for a tier that can be claimed now.
        claimButton.SetActive(data != null && data.IsNewClaim);
    }

    /// <summary>档位的条件: 等级, 星数, 排名</summary>
    static int GetNeed(ActivityRewardData data)
    {
        // Checks the subclasses in order. Any other tier shows its price.
        if (data is PlayerLvData) return ((PlayerLvData)data).rewardLv;
        if (data is BuildLvData) return ((BuildLvData)data).rewardLv;
        if (data is GuanQiaStarsData) return ((GuanQiaStarsData)data).rewardStar;
        if (data is ArenaRankData) return ((ArenaRankData)data).rewardRank;
        return data.price;
    }

    /// <summary>领取奖励档位 (the tier shown: one not reached yet is refused by the server)</summary>
    public void OnClaim()
    {
        // Works out the shown tier again from the current data. Types other than the four below
        // send nothing.
        List<ActivityRewardData> tiers = activityController.GetActivityRewardData((byte)viewType);
        ActivityRewardData data = tiers == null ? null : GetShowTier(tiers);
        if (data == null)
            return;
        switch (viewType)
        {
            case ActivityType.PLAYER_LEVEL: ActivityAction.GetInstance().ApplyClaimPlayerLvReward(data.id); break;
            case ActivityType.BUILD_LEVEL_UP: ActivityAction.GetInstance().ApplyClaimBuildLvReward(data.id); break;
            case ActivityType.GUANKA_STAR: ActivityAction.GetInstance().ApplyClaimGuanQiaStarReward(data.id); break;
            case ActivityType.ARENA_RANK: ActivityAction.GetInstance().ApplyClaimArenaRankReward(data.id); break;
        }
    }

    /// <summary>请求活动的数据</summary>
    void RequestData(ActivityType type)
    {
        // Types with no case here, such as FRUIT_MACHINE or MONTH_CARD, send no request.
        ActivityAction action = ActivityAction.GetInstance();
        switch (type)
        {
            case ActivityType.SEVEN_DAY: action.ApplySevenDayRewardList(); break;
            case ActivityType.Regression_SEVEN_DAY: action.ApplyRegression_SEVEN_DAYData(); break;
            case ActivityType.CLAIM_ENERGY: action.ApplyDrinkingTime(); break;
            case ActivityType.CLAIM_PRESTIGE: action.ApplyCanAwardMedal(); break;
            case ActivityType.SLOT_MACHINE: action.ApplySlotsInfo(); break;
            case ActivityType.PURCHASE_FRIST: action.ApplyRurchaseFristData(); break;
            case ActivityType.PLAYER_LEVEL: action.ApplyPlayerLvUpReward(); break;
            case ActivityType.BUILD_LEVEL_UP: action.ApplyBuildLvUpReward(); break;
            case ActivityType.GUANKA_STAR: action.ApplyGuanKaStarReward(); break;
            case ActivityType.ARENA_RANK: action.ApplyArenaRankReward(); break;
            case ActivityType.MONTH_CHECK: action.ApplyMonthInfo(); break;
            case ActivityType.VIP_EXP: action.ApplyVIPExp(); break;
            case ActivityType.CAPTAIN_RECORD: action.ApplyCaptainRecordData(); break;
            case ActivityType.VIP_GIFT: VipAction.GetInstance().ApplyVipGiftData(); break;
            case ActivityType.GROWTH_FUND: FundAction.GetInstance().ApplyFundList(); break;
        }
    }

    public void SetViewActivityType(ActivityType type)
    {
        // NONE is ignored.
        if (type == ActivityType.NONE)
            return;
        // The captain record is shown in the School panel, so viewType and this panel's view are
        // left unchanged.
        if (type == ActivityType.CAPTAIN_RECORD)
        {
            PanelManager.GetInstance().StartCoroutine(ShowCaptainRecord());
            return;
        }
        viewType = type;
        RequestData(type);
        RefreshView();
    }

    /// <summary>名将录的页面在学院里 (SchoolPanel.captainRecordItemGroup, 也收十连招募的结果)</summary>
    IEnumerator ShowCaptainRecord()
    {
        // Waits for the School panel to be shown so that its instance exists before the call.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, true));
        SchoolPanel.GetInstance().OnShowCaptainRecord();
    }

    /// <summary>该活动的按钮, 没有则为null</summary>
    public GameObject GetActivityOpenItem(ActivityType type)
    {
        // Only active buttons are matched. It returns null when no button has this type.
        foreach (GameObject item in openItemPool.GetItemList())
        {
            ActivityOpenItem openItem = item.GetComponent<ActivityOpenItem>();
            if (item.activeSelf && openItem != null && openItem.activityType == type)
                return item;
        }
        return null;
    }

    /// <summary>点击活动按钮 (ActivityOpenItem's UIButtonMessage)</summary>
    public void OnClickActivity(GameObject item)
    {
        // A null item, or one without an ActivityOpenItem, is ignored.
        ActivityOpenItem openItem = item == null ? null : item.GetComponent<ActivityOpenItem>();
        if (openItem != null)
            SetViewActivityType(openItem.activityType);
    }

    /// <summary>开宝箱结果</summary>
    public void OnApplyOpenBox()
    {
        List<RewardData> list = new List<RewardData>();
        // Joins every box's reward list into one tip. No tip is shown when all lists are empty.
        foreach (List<RewardData> rewards in activityController.GetBoxRewardTable().Values)
            list.AddRange(rewards);
        if (list.Count > 0)
            TipManager.GetInstance().ShowAddItemTip(list);
    }

    public void OnShowBuyGiftTip(int vipLv, int giftPrice)
    {
        // The VIP level is narrowed to a byte for the buy request.
        giftVipLv = (byte)vipLv;
        labGiftPrice.text = giftPrice.ToString();
        buyGiftTipObj.SetActive(true);
    }

    public void OnCloseBuyGiftTip()
    {
        buyGiftTipObj.SetActive(false);
    }

    public void OnBuyVipGift()
    {
        // The tip is closed before the buy request is sent.
        buyGiftTipObj.SetActive(false);
        VipAction.GetInstance().ApplyBuyVipGift(giftVipLv);
    }

    /// <summary>支付方式: handed to the page shown</summary>
    public void ShowProvider(List<string> idList)
    {
        // Forwards the list to every active page. Pages without a ShowProvider method are skipped
        // without error because of DontRequireReceiver.
        foreach (AbsActivityItemGroup group in groupList)
        {
            if (group.gameObject.activeSelf)
                group.SendMessage("ShowProvider", idList, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
