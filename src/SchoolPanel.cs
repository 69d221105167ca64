/*
 * Drives the academy screen, which switches between a captain recruitment view and a sailor
 * recruitment view according to officialPosition. Its data comes from the player's school,
 * officer, sailor and currency handlers, looked up through GameManager on every access. Three item
 * pools fill the recruit grids. Init must run first: it stores the static instance, tags the four
 * recruit slots with their LightenRecruitType and binds each pool to its grid. OnCheckCaptains and
 * OnCheckSailors choose the view, call the handler's Apply methods and then Refresh, which redraws
 * that view and any sub-panel that is open. GetInstance exposes the panel to callers of
 * StartRecruitCaptain, ShowCaptain, TenRecruit and ShowRecruitedSailor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 学院：船长招募（四种招募位、自动招募）、船员招募与刷新、船长训练、名将录
/// </summary>
public class SchoolPanel : BasePanel
{
    /// <summary>
    /// Set in Init, so GetInstance returns null until the panel has been initialized.
    /// </summary>
    private static SchoolPanel instance;

    /// <summary>
    /// Selects which view Refresh shows. It is Captain by default and is changed only by
    /// OnCheckCaptains and OnCheckSailors.
    /// </summary>
    public OfficialPosition officialPosition = OfficialPosition.Captain;

    //船长招募
    public GameObject captainObj;
    public CaptainLightenItem basicItem;
    public CaptainLightenItem middleItem;
    public CaptainLightenItem advancedItem;
    public CaptainLightenItem specialItem;
    public UIToggle autoToggle;
    public UIGrid recruitedCaptainGrid;
    public UILabel labCaptainCount;

    //船员招募
    public GameObject sailorObj;
    public UIGrid sailorGrid;
    public UIGrid recruitedSailorGrid;
    public UILabel labRefreshFree;
    public UILabel labRefreshCost;
    public UILabel labSailorCount;
    public SailorDetailItem sailorDitailItem;

    public CaptainOperateItem captainOperateItem;
    public CaptainExercisePanel captainExercisePanel;
    public CaptainRecordItemGroup captainRecordItemGroup;

    /// <summary>
    /// Each pool is bound to a prefab and grid in Init, and later refilled from a handler list by
    /// calling SetItemValue on its items.
    /// </summary>
    private UIItemListPool sailorRecruitPool = new UIItemListPool();
    private UIItemListPool recruitedSailorPool = new UIItemListPool();
    private UIItemListPool recruitedCaptainPool = new UIItemListPool();

    public static SchoolPanel GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Each handler property looks its handler up again on every access instead of caching it.
    /// </summary>
    private SchoolHandler schoolController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
    }

    private OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }

    private CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }

    public override IEnumerator Init()
    {
        instance = this;
        // Each slot is tagged with its recruit type here, and GetLightenItem maps types back to
        // these same four fields.
        basicItem.lightenType = LightenRecruitType.BASIC;
        middleItem.lightenType = LightenRecruitType.MIDDLE;
        advancedItem.lightenType = LightenRecruitType.ADVANCED;
        specialItem.lightenType = LightenRecruitType.SPECIAL;
        // The pools must be bound before any of their Refresh calls; the recruited sailor pool
        // uses a literal prefab name rather than a Config entry.
        sailorRecruitPool.Init(Config.SailorRecruitItem, 0, sailorGrid.gameObject);
        recruitedSailorPool.Init("SailorRecruitedItem", 0, recruitedSailorGrid.gameObject);
        recruitedCaptainPool.Init(Config.ShiphouseCaptainItem, 0, recruitedCaptainGrid.gameObject);
        captainOperateItem.Init();
        captainExercisePanel.Init();
        // The operation item and the sailor detail item start hidden, and Refresh redraws them
        // only while they are active.
        NGUITools.SetActive(captainOperateItem.gameObject, false);
        sailorDitailItem.gameObject.SetActive(false);
        // Init has no yield, so this setup runs as soon as Init is called, and only the base
        // class's enumerator is returned.
        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        // Exactly one of the two views is active, matching officialPosition.
        captainObj.SetActive(officialPosition == OfficialPosition.Captain);
        sailorObj.SetActive(officialPosition == OfficialPosition.Sailor);
        if (officialPosition == OfficialPosition.Captain)
        {
            RefreshLightenItems();
            // Shows owned captains against Config.MaxCaptainCount, for example 12/50.
            labCaptainCount.text = captainController.officerList.Count + "/" + Config.MaxCaptainCount;
        }
        else
        {
            RefreshSailorItem();
        }
        // Sub-panels are redrawn only while they are visible; hidden ones are skipped.
        if (captainOperateItem.gameObject.activeSelf)
        {
            captainOperateItem.Refresh();
        }
        if (captainExercisePanel.gameObject.activeSelf)
        {
            captainExercisePanel.Refresh();
        }
        if (captainRecordItemGroup.gameObject.activeSelf)
        {
            captainRecordItemGroup.Refresh();
        }
    }

    #region 船长
    public void OnCheckCaptains()
    {
        officialPosition = OfficialPosition.Captain;
        // ApplyRecruitCost and ApplyLeightenPosition are called before Refresh, and Refresh draws
        // whatever lighten data the handler holds at that moment.
        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        Refresh();
    }

    public void ShowCaptainShop()
    {
        ShopNewController shopController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew) as ShopNewController;
        shopController.ShowShop(ShopType.Captain);
    }

    private void RefreshLightenItems()
    {
        // Each lighten record updates the slot for its type id. Ids outside the four known types
        // are skipped, because GetLightenItem returns null for them.
        foreach (CaptainLightenData data in schoolController.GetCaptainLightenDataList())
        {
            CaptainLightenItem item = GetLightenItem((LightenRecruitType)data.lightenTypeId);
            if (item != null)
            {
                item.SetItemValue(data);
            }
        }
    }

    private CaptainLightenItem GetLightenItem(LightenRecruitType type)
    {
        switch (type)
        {
            case LightenRecruitType.BASIC: return basicItem;
            case LightenRecruitType.MIDDLE: return middleItem;
            case LightenRecruitType.ADVANCED: return advancedItem;
            case LightenRecruitType.SPECIAL: return specialItem;
            default: return null;
        }
    }

    public bool CheckAutoState()
    {
        return autoToggle.value;
    }

    //点亮数据到达后刷新招募位；自动招募时用已点亮的最高招募位继续招募，金币不足即停止
    public void StartRecruitCaptain()
    {
        RefreshLightenItems();
        if (!CheckAutoState())
        {
            return;
        }
        // The advanced slot is used if it is lit, otherwise the middle slot if lit, otherwise the
        // basic slot; the special slot is never chosen here. For example, with middle lit and
        // advanced unlit, middleItem is used.
        CaptainLightenItem item = basicItem;
        foreach (CaptainLightenItem one in new CaptainLightenItem[] { advancedItem, middleItem })
        {
            // A slot with no data yet, or one that is not lit, is passed over.
            CaptainLightenData data = one.GetItemValue() as CaptainLightenData;
            if (data != null && data.IsLighten)
            {
                item = one;
                break;
            }
        }
        // Returns quietly when the chosen slot has no data yet, which can happen for basicItem as
        // the fallback.
        CaptainLightenData itemData = item.GetItemValue() as CaptainLightenData;
        if (itemData == null)
        {
            return;
        }
        List<Currency> cost = new List<Currency>();
        // Affordability is checked against the single currency that GetCurrency(false, false)
        // returns for the chosen slot.
        cost.Add(itemData.GetCurrency(false, false));
        if (!currencyController.IsHaveCurrency(cost))
        {
            // Once autoToggle is cleared, the next StartRecruitCaptain returns at CheckAutoState.
            autoToggle.value = false;
            TipManager.GetInstance().ShowCurrencyTip(Currency.CURRENCY_TYPE.GOLD);
            return;
        }
        // Each slot calls its own recruit method, and the basic fallback uses PrimaryRecruit.
        if (item == advancedItem) item.AdvancedRecruit();
        else if (item == middleItem) item.MiddleRecruit();
        else item.PrimaryRecruit();
    }

    //单次招募得到的船长
    public void ShowCaptain()
    {
        // ShowCaptain fills the captain grid from GetRecruitedList and TenRecruit fills the same
        // grid from GetRecruitCaptainList, so the grid shows whichever ran last.
        recruitedCaptainPool.Refresh(schoolController.GetRecruitedList(), "SetItemValue", string.Empty);
    }

    //十连招募得到的船长
    public void TenRecruit()
    {
        recruitedCaptainPool.Refresh(schoolController.GetRecruitCaptainList(), "SetItemValue", string.Empty);
    }

    //船长成长值提升的属性飘字
    public void AddTextPropShow(Officer captain, Officer preCaptain)
    {
        // Floats the gain in attack and in HP volume, each as the new captain's value minus the
        // old one; for example, attack 120 after 100 shows +20.
        TipManager.GetInstance().ShowPropertyTextItem(Config.ConfigString[147] + "+" + (captain.attackProp - preCaptain.attackProp));
        TipManager.GetInstance().ShowPropertyTextItem(Config.ConfigString[150] + "+" + (captain.hpVolumeProp - preCaptain.hpVolumeProp));
    }

    public void OnShowExercise()
    {
        // The sub-panel is shown and its data requested, then it is drawn at once with whatever
        // data is held; Refresh draws it again while it stays visible.
        captainExercisePanel.gameObject.SetActive(true);
        CaptainExerciseAction.GetInstance().ApplyCaptainExercise();
        captainExercisePanel.Refresh();
    }

    public void OnShowCaptainRecord()
    {
        captainRecordItemGroup.gameObject.SetActive(true);
        ActivityAction.GetInstance().ApplyCaptainRecordData();
        captainRecordItemGroup.Refresh();
    }
    #endregion

    #region 船员
    public void OnCheckSailors()
    {
        officialPosition = OfficialPosition.Sailor;
        // Switches to the sailor view and calls ApplyEmployedSailors before Refresh.
        schoolController.ApplyEmployedSailors();
        Refresh();
    }

    public void RefreshSailorItem()
    {
        List<GameObject> items = sailorRecruitPool.Refresh(schoolController.GetRecruitSailorList(), "SetItemValue", string.Empty);
        // Each filled item receives its index in the recruit list, and the loop stops at the
        // shorter of the data list and the item list.
        for (int i = 0; i < schoolController.GetRecruitSailorList().Count && i < items.Count; i++)
        {
            items[i].GetComponent<SailorRecruitItem>().SetIndex(i);
        }
        labRefreshFree.text = schoolController.refreshSailorFreeTime.ToString();
        labRefreshCost.text = schoolController.refreshSailorCost.ToString();
        labSailorCount.text = sailorController.GetAllSailorsList().Count + "/" + Config.MaxSailorCount;
        // The detail item is redrawn only while it is visible.
        if (sailorDitailItem.gameObject.activeSelf)
        {
            sailorDitailItem.Refresh();
        }
    }

    //刷新可招募的船员：有免费次数时免费，否则花钻石
    public void OnRefreshSailors()
    {
        // With free refreshes left, UseCurrency is never called and nothing is spent. Otherwise
        // UseCurrency must return true for refreshSailorCost diamonds, and it is given this
        // gameObject and the name RefreshSailors. For example, 0 free refreshes and a cost of 20
        // spend 20 diamonds.
        if (schoolController.refreshSailorFreeTime > 0 ||
            currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, schoolController.refreshSailorCost, gameObject, "RefreshSailors"))
        {
            RefreshSailors();
        }
    }

    public void RefreshSailors()
    {
        schoolController.ApplyRefreshEmployedSailors();
    }

    public void ShowRecruitedSailor()
    {
        // Only the item for the last list entry flashes: with 3 entries, items[2] flashes. An
        // empty list, or fewer items than entries, skips the flash.
        List<GameObject> items = recruitedSailorPool.Refresh(schoolController.GetRecruitedSailorList(), "SetItemValue", string.Empty);
        int last = schoolController.GetRecruitedSailorList().Count - 1;
        if (last >= 0 && last < items.Count)
        {
            items[last].GetComponent<SailorRecruitedItem>().ShowFlash();
        }
        // Also redraws the recruit side, including the sailor count label.
        RefreshSailorItem();
    }

    public void ShowSailorDetials()
    {
        sailorDitailItem.gameObject.SetActive(true);
        sailorDitailItem.Refresh();
        // The detail item is drawn before ApplyRemoveSailorReward is called for the currently
        // selected sailor.
        sailorController.ApplyRemoveSailorReward(sailorController.currentSelectSailor);
    }
    #endregion

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
