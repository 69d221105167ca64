/*
 * Drives the limited-activity window: a grid of type buttons on top, a scrollable list of entries
 * for the selected type below it, and a per-type group object loaded on demand. Show asks for the
 * current type's data. Refresh rebuilds the buttons and then calls RefreshLimitActivityItem to
 * draw the selected type. The selected type lives in the shared LimitActivityController, which
 * every access reaches through a property, so button items and other panels see the same choice.
 * Update ticks the remaining-time labels each frame, and the festival helpers swap between the
 * normal header and the festival header.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LimitActivityPanel : BasePanel
{
    /// <summary>
    /// Set in Start, so GetInstance returns null until this component's Start has run.
    /// </summary>
    private static LimitActivityPanel instance;

    public static LimitActivityPanel GetInstance()
    {
        return instance;
    }

    void Start()
    {
        instance = this;
    }

    public UIGrid grid;
    public UIGrid activityGrid;
    public UIPanel activityPanel;
    public GameObject arrowObj;
    public UILabel timeLabel;
    public UIIcon BgTexture;
    public GameObject activityParent;

    private int viewIndex = 0;
    /// <summary>
    /// Fixed scroll position: Show and ReSetPos put the panel at y -45 with a clip offset y of 0.
    /// </summary>
    private const int PanelY = -45;
    private const int OffsetY = 0;

    public UILabel normalLabel;
    public UILabel springLabel;
    public UILabel springTimeLabel;
    public UILabel happyLabel;
    public UILabel labRechageDay;

    /// <summary>
    /// Per-type groups created by GetActivityItemGroup; RefreshLimitActivityItem leaves at most one
    /// of them active.
    /// </summary>
    List<AbsActivityItemGroup> activityItemGroupList = new List<AbsActivityItemGroup>();
    /// <summary>
    /// Buttons that stayed active after SetItemValue in Refresh; RefreshLimitActivityItem does
    /// nothing while this list is empty.
    /// </summary>
    private List<GameObject> openItemList = new List<GameObject>();
    private UIItemListPool itemListPool = new UIItemListPool();
    private UIItemListPool activityPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        // Pools start with 8 button items under grid and 4 entry items under activityGrid, the
        // parents that Refresh and RefreshLimitActivityItem later reposition.
        itemListPool.Init(Config.LimitActivityButtonItem, 8, grid.gameObject);
        activityPool.Init(Config.LimitActivityItem, 4, activityGrid.gameObject);

        // GetActivityItemGroup initializes the groups it adds itself, so this loop covers only
        // groups already in the list when Init runs.
        for(int i = 0; i < activityItemGroupList.Count; ++i)
        {
            activityItemGroupList[i].Init();
        }

        yield break;
    }

    public void OnEnable()
    {
        // Disabling NGUI's SpringPanel halts any spring animation still moving the scroll panel,
        // so it cannot pull the panel away from the position Show sets.
        SpringPanel springPanel = activityPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
    }

    public override IEnumerator Show()
    {
        // Requests the type list; the per-type request below uses whatever current type the
        // controller holds at this moment.
        limitActivityController.ApplyLimitActivityList();

        // Resets the scroll view to its start position, the same reset ReSetPos performs.
        Vector3 v = activityPanel.transform.localPosition;
        v.y = PanelY;
        activityPanel.transform.localPosition = v;
        Vector2 v2 = activityPanel.clipOffset;
        v2.y = OffsetY;
        activityPanel.clipOffset = v2;

        // Eight types trigger a fetch here, with Top_up_Ranking going through
        // StoredValueRankingAction; any other type, or a current type with no data, requests
        // nothing.
        LimitActivityData tLimitActivity = limitActivityController.GetLimitActivityData((byte)limitActivityController.currentLimitActivityType);
        if (tLimitActivity != null)
        {
            if (tLimitActivity.activityType == (byte)ActivityType.LIMIT_SHIP)
            {
                LimitActivityAction.GetInstance().ApplyLimitShip();
            }
            else if (tLimitActivity.activityType == (byte)ActivityType.PURCHASE_LOTTERY)
            {
                LimitActivityAction.GetInstance().ApplyPurchaseLottery();
            }
            else if (tLimitActivity.activityType == (byte)ActivityType.VIP_DAY_GIFT)
            {
                LimitActivityAction.GetInstance().ApplyVipDayGift();
            }
            else if (tLimitActivity.activityType == (byte)ActivityType.VIP_WEEK_GIFT)
            {
                LimitActivityAction.GetInstance().ApplyVipWeekGift();
            }
            else if (tLimitActivity.activityType == (byte)ActivityType.RECHARGE_REBATE)
            {
                LimitActivityAction.GetInstance().ApplyRechargeRebate();
            }
            else if (tLimitActivity.activityType == (byte)ActivityType.SPRING_FESTIVAL)
            {
                LimitActivityAction.GetInstance().ApplyRefreshSpringFestival();
            }
            else if (tLimitActivity.activityType == (byte)ActivityType.SCORE_SHOP)
            {
                LimitActivityAction.GetInstance().ApplyScoreShop();
            }
            else if (tLimitActivity.activityType == (byte)ActivityType.Top_up_Ranking)
            {
                StoredValueRankingAction.f_instance.GetStoreValueRankingData();
            }
        }

        yield break;
    }

    /// <summary>
    /// Same reset as in Show, for callers that need the scroll back at its start without
    /// refetching.
    /// </summary>
    public void ReSetPos()
    {
        Vector3 v = activityPanel.transform.localPosition;
        v.y = PanelY;
        activityPanel.transform.localPosition = v;
        Vector2 v2 = activityPanel.clipOffset;
        v2.y = OffsetY;
        activityPanel.clipOffset = v2;
    }

    public override void Refresh()
    {
        base.Refresh();

        // Cleared first so buttons counted by a previous refresh do not linger.
        openItemList.Clear();

        List<LimitActivityData> activityList = limitActivityController.GetLimitActivityTypeList();
        // The pool supplies exactly as many items as there are types; item i shows type i.
        List<GameObject> itemList = itemListPool.Refresh(activityList.Count);
        for (int i = 0; i < activityList.Count; i++)
        {
            itemList[i].GetComponent<LimitActivityButtonItem>().SetItemValue(activityList[i]);
            // SetItemValue may hide a button, so only buttons still active count as open.
            if (itemList[i].activeSelf == true)
            {
                openItemList.Add(itemList[i]);
            }
        }
        grid.Reposition();
        // Runs after the buttons are placed and depends on the openItemList filled above.
        RefreshLimitActivityItem();
    }

    /// <summary>
    /// Each frame both time labels show the current type's remaining time, or config text 3532 once
    /// that time is zero or below, or when the data or its leftTime is missing.
    /// </summary>
    void Update()
    {
        if (timeLabel)
        {
            LimitActivityData tLimitActivity = limitActivityController.GetLimitActivityData((byte)limitActivityController.currentLimitActivityType);
            if (tLimitActivity != null && tLimitActivity.leftTime != null && tLimitActivity.leftTime.currentTimeByDouble > 0)
            {
                // The double is truncated to whole units before formatting, e.g. 59.9 becomes 59.
                timeLabel.text = TimeManager.TimeToString((int)tLimitActivity.leftTime.currentTimeByDouble);
            }
            else
            {
                timeLabel.text = Config.ConfigString[3532];
            }
        }

        if (springTimeLabel)
        {
            LimitActivityData tLimitActivity = limitActivityController.GetLimitActivityData((byte)limitActivityController.currentLimitActivityType);
            if (tLimitActivity != null && tLimitActivity.leftTime != null && tLimitActivity.leftTime.currentTimeByDouble > 0)
            {
                springTimeLabel.text = TimeManager.TimeToString((int)tLimitActivity.leftTime.currentTimeByDouble);
            }
            else
            {
                springTimeLabel.text = Config.ConfigString[3532];
            }
        }
    }

    /// <summary>
    /// Chooses a valid current type if needed, fills the entry list for it, shows its group, and
    /// updates the labels and the background.
    /// </summary>
    public void RefreshLimitActivityItem()
    {
        // An empty openItemList means Refresh found no visible type, so nothing is drawn and the
        // previous content stays.
        if (openItemList.Count == 0)
        {
            return;
        }

        // Falls back to the first type in the list when none is selected or its data is gone; a
        // non-empty openItemList means that list had an entry when Refresh built it.
        if (limitActivityController.currentLimitActivityType == ActivityType.NONE || limitActivityController.GetLimitActivityData((byte)limitActivityController.currentLimitActivityType) == null)
        {
            limitActivityController.currentLimitActivityType = (ActivityType)limitActivityController.GetLimitActivityTypeList()[0].activityType;

            // Only four of Show's types fetch on this fallback path; the VIP gifts, recharge
            // rebate and top-up ranking are not requested here.
            LimitActivityData tLimitActivity = limitActivityController.GetLimitActivityData((byte)limitActivityController.currentLimitActivityType);
            if (tLimitActivity != null)
            {
                if (tLimitActivity.activityType == (byte)ActivityType.LIMIT_SHIP)
                {
                    LimitActivityAction.GetInstance().ApplyLimitShip();
                }
                else if (tLimitActivity.activityType == (byte)ActivityType.PURCHASE_LOTTERY)
                {
                    LimitActivityAction.GetInstance().ApplyPurchaseLottery();
                }
                else if (tLimitActivity.activityType == (byte)ActivityType.SPRING_FESTIVAL)
                {
                    LimitActivityAction.GetInstance().ApplyRefreshSpringFestival();
                }
                else if (tLimitActivity.activityType == (byte)ActivityType.SCORE_SHOP)
                {
                    LimitActivityAction.GetInstance().ApplyScoreShop();
                }
            }
        }


        LimitActivityData tLimitActivityData = limitActivityController.GetLimitActivityData((byte)limitActivityController.currentLimitActivityType);
        // Takes all entries sharing the current type's id; the entry pool is sized to match, and
        // entry i gets index i and data i.
        List<LimitActivityData> activityList = limitActivityController.GetActivityDataByTypeId(tLimitActivityData.activityType);
        List<GameObject> itemList = activityPool.Refresh(activityList.Count);

        if (tLimitActivityData.activityType == (byte)ActivityType.RECHARGE_REBATE)
        {
            // e.g. rechargeDay 3 replaces "{DAY}" in config text 3655 with "3"; every other type
            // clears the label.
            labRechageDay.text = Config.ConfigString[3655].Replace("{DAY}",limitActivityController.rechargeDay.ToString());
        }
        else
        {
            labRechageDay.text = string.Empty;
        }

        for (int i = 0; i < activityList.Count; i++)
        {
            itemList[i].GetComponent<LimitActivityItem>().SetIndex(i);
            itemList[i].GetComponent<LimitActivityItem>().SetItemValue(activityList[i]);
        }

        // The arrow shows only when there is more than one entry.
        if (activityList.Count > 1)
        {
            arrowObj.SetActive(true);
        }
        else
        {
            arrowObj.SetActive(false);
        }

        // Types in this list have a dedicated group prefab; for any other type all groups are
        // hidden.
        if (limitActivityController.currentLimitActivityType == ActivityType.HONG_BAO
           || limitActivityController.currentLimitActivityType == ActivityType.FRUIT_MACHINE
           || limitActivityController.currentLimitActivityType == ActivityType.GUANKA_DOUBLE_ITEM
           || limitActivityController.currentLimitActivityType == ActivityType.GUANKA_DOUBLE_GOLD
           || limitActivityController.currentLimitActivityType == ActivityType.CLIMBING_DOUBLE_GOLD
           || limitActivityController.currentLimitActivityType == ActivityType.PURCHASE_LOTTERY
           || limitActivityController.currentLimitActivityType == ActivityType.LIMIT_SHOP_DISCOUNT
           || limitActivityController.currentLimitActivityType == ActivityType.ENERGY_HALVED
           || limitActivityController.currentLimitActivityType == ActivityType.RECRUIT_HALVED
           || limitActivityController.currentLimitActivityType == ActivityType.VIP_DAY_GIFT
           || limitActivityController.currentLimitActivityType == ActivityType.VIP_WEEK_GIFT
           || limitActivityController.currentLimitActivityType == ActivityType.RECRUIT_SHIP_HALVED
           || limitActivityController.currentLimitActivityType == ActivityType.RECRUIT_SAILOR_HALVED
           || limitActivityController.currentLimitActivityType == ActivityType.SCORE_SHOP
           || limitActivityController.currentLimitActivityType == ActivityType.RECHARGE_REBATE
           || limitActivityController.currentLimitActivityType == ActivityType.SPRING_FESTIVAL
           || limitActivityController.currentLimitActivityType == ActivityType.Top_up_Ranking)
        {
            // Loads and initializes the group on first use, then keeps it for later calls.
            AbsActivityItemGroup tAbsActivityItemGroup = GetActivityItemGroup(limitActivityController.currentLimitActivityType);
            NGUITools.SetActive(tAbsActivityItemGroup.gameObject, true);
            tAbsActivityItemGroup.Refresh();

            for (int i = 0; i < activityItemGroupList.Count; i++)
            {
                if (activityItemGroupList[i] != tAbsActivityItemGroup)
                {
                    NGUITools.SetActive(activityItemGroupList[i].gameObject, false);
                }
            }
        }
        else
        {
            for (int i = 0; i < activityItemGroupList.Count; i++)
            {
                NGUITools.SetActive(activityItemGroupList[i].gameObject, false);
            }
        }

        // The selected group was already refreshed above, so it is refreshed a second time here;
        // hidden groups are skipped.
        for (int i = 0; i < activityItemGroupList.Count; i++)
        {
            if (activityItemGroupList[i].gameObject.activeSelf)
            {
                activityItemGroupList[i].Refresh();
            }
        }

        activityGrid.Reposition();

        if (timeLabel)
        {
            // Sets the time text at once instead of waiting for the next Update; here leftTime
            // must be present on the current data.
            timeLabel.text = TimeManager.TimeToString((int)tLimitActivityData.leftTime.currentTimeByDouble);
        }

        if (springTimeLabel)
        {
            springTimeLabel.text = TimeManager.TimeToString((int)tLimitActivityData.leftTime.currentTimeByDouble);
        }
            
        if (BgTexture)
        {
            // The background icon name is the activity's icon with "1" appended, loaded from
            // ActivityIconPath.
            string name = tLimitActivityData.icon + "1";
            BgTexture.SetIcon(Config.ActivityIconPath + name);

        }

        // Non-festival types restore the normal header; the spring festival type leaves the header
        // for IsFestival to set.
        if (limitActivityController.currentLimitActivityType != ActivityType.SPRING_FESTIVAL)
        {
            CloseFestival();
        }
    }

    public void OnClose()
    {
        // Stops the spring animation before returning to the previous window.
        SpringPanel springPanel = activityPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public override void ReturnBack()
    {
        base.ReturnBack();
        // Stops the spring animation when navigating back, after the base class has handled the
        // return.
        SpringPanel springPanel = activityPanel.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            springPanel.enabled = false;
        }
    }

    /// <summary>
    /// Returns the cached group for the type. Otherwise it loads the prefab named after the type's
    /// numeric value (a type with value 7 loads ComponentItemPath + "Activity/7Activity"), parents
    /// it under activityParent, initializes it and caches it.
    /// </summary>
    public AbsActivityItemGroup GetActivityItemGroup(ActivityType type)
    {
        foreach(AbsActivityItemGroup item in activityItemGroupList)
        {
            if(item.GetActivityType() == type )
            {
                return item;
            }
        }

        byte id = (byte)type;
        GameObject itemObj = Resources.Load(Config.ComponentItemPath + "Activity/" + id.ToString() + "Activity") as GameObject;
        GameObject itemobj = NGUITools.AddChild(activityParent, itemObj);
        AbsActivityItemGroup itemGroup = itemobj.GetComponent<AbsActivityItemGroup>();
        itemGroup.Init();
        activityItemGroupList.Add(itemGroup);
        return itemGroup;
    }  

    /// <summary>
    /// Fetched on every access from the player's handler table; the "as" cast yields null if that
    /// handler is not a LimitActivityController.
    /// </summary>
    LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    /// <summary>
    /// Shows the festival header and festival timer with springName and hides the normal ones; a
    /// zero festivalType leaves all labels unchanged.
    /// </summary>
    public void IsFestival(byte festivalType,string springName)
    {
        if (festivalType != 0) //0 不是节日  其他值是节日
        {
            normalLabel.gameObject.SetActive(false);
            timeLabel.gameObject.SetActive(false);
            springLabel.gameObject.SetActive(true);
            springTimeLabel.gameObject.SetActive(true);
            happyLabel.gameObject.SetActive(true);
            happyLabel.text = springName;

        }
    }

    /// <summary>
    /// Reverses IsFestival: the normal header and timer become visible and the festival labels are
    /// hidden.
    /// </summary>
    public void CloseFestival()
    {
        normalLabel.gameObject.SetActive(true);
        timeLabel.gameObject.SetActive(true);
        springLabel.gameObject.SetActive(false);
        springTimeLabel.gameObject.SetActive(false);
        happyLabel.gameObject.SetActive(false);
    }
}
