/*
 * Shows the officers of one nationality in a pooled grid beside the backpack's currently selected
 * item, which must be an experience book, and lets the player buy another copy of it. Init sets up
 * the pool and records where the scroll panel starts. Show and OnCheckToggle scroll back to that
 * start and rebuild the nationality filter into tmpList, which Refresh then draws together with
 * the item's icon and count. If the current backpack item is no longer an experience book, Refresh
 * closes the panel and returns to the backpack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaptainExpPanel : BasePanel
{
    public UIGrid grid;

    public UIToggle toggleUS;
    public UIToggle toggleUK;
    public UIToggle toggleGer;
    public UIToggle toggleJap;
    public UIToggle toggleRus;
    /// <summary>
    /// Looked up from the player on every access rather than cached.
    /// </summary>
    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }

    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
            
        }
    }
    public GameObject parent;

    /// <summary>
    /// Shared between the two steps: CheckList rebuilds and sorts it, and Refresh hands it to the
    /// item pool.
    /// </summary>
    private List<Officer> tmpList = new List<Officer>();

    private UIItemListPool itemListPool = new UIItemListPool();

    public UIIcon icon;
    public UILabel labItemCount;
    private PropertyTextItem propertyTextItem;


    // used to reset panel pos

    public UIPanel panel;
    private Vector3 panelPos;
    private Vector2 panelOff;

    /// <summary>
    /// The pool is set up under the grid before base initialisation runs, and the panel's start
    /// position is captured only after it.
    /// </summary>
    public override IEnumerator Init()
    {
        itemListPool.Init(Config.CaptainExpItem, 10, grid.gameObject);

        yield return GameManager.GetInstance().StartCoroutine(base.Init());

        // Kept so that ReSetPanelPos can move the scroll view back to where it started.
        panelPos = new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y, panel.transform.localPosition.z);
        panelOff = new Vector2(panel.clipOffset.x, panel.clipOffset.y);
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        ReSetPanelPos();
        RefreshCheck();
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();

        // 还原状态的异常情况
        if (backpackController.CurData.GetPropType() != PropType.EXP_BOOK)
        {
            OnClose();
            return;
        }

        icon.SetIcon(backpackController.CurData.GetInfo());
        labItemCount.text = "x" + backpackController.CurData.num;
        // Each pooled entry receives one officer through the method named here, and the grid is
        // laid out again afterwards.
        itemListPool.Refresh(tmpList, "SetItemValue");
        grid.Reposition();
        // Any pending level-up flag is cleared on every refresh that gets past the item check.
        if (captainController.upgradeLevel)
        {
            captainController.upgradeLevel = false;
        }

        // The Russian toggle is visible only for the Russian and Europe areas.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            toggleRus.gameObject.SetActive(true);
        }
        else
        {
            toggleRus.gameObject.SetActive(false);
        }

    }

    public void ReSetPanelPos()
    {
        panel.transform.localPosition = new Vector3(panelPos.x,panelPos.y,panelPos.z);
        panel.clipOffset = new Vector2(panelOff.x,panelOff.y);
    }

    public void OnCheckToggle()
    { 
        // The steps run in this order: the scroll resets, the filter is rebuilt, and then the grid
        // is redrawn.
        ReSetPanelPos();
        RefreshCheck();
        Refresh();
    }


    /// <summary>
    /// 修改军官列表
    /// </summary>
    public void RefreshCheck()
    {
        // 刷新我的军官列表
        if (toggleUS.value)
        {
            CheckList(CaptainCountry.America);
        }
        else if(toggleUK.value)
        {
            CheckList(CaptainCountry.England);
        }
        else if (toggleGer.value)
        {
            CheckList(CaptainCountry.Germany);
        }
        else if (toggleJap.value)
        {
            CheckList(CaptainCountry.Jeapan);
        }
        else if(toggleRus.value)
        {
            CheckList(CaptainCountry.Russ);
        }
    }

    /// <summary>再买一本所示的经验书</summary>
    public void OnBuyExpItem()
    {
        BackpackAction.GetInstance().ApplyBuyLevelUpExpItem(backpackController.CurData.id, 1);
    }

    public void OnClose()
    {
        // Index 0 is removed until none remain, so the loop depends on each immediate destroy
        // lowering childCount.
        while (parent.transform.childCount > 0)
        {
            NGUITools.DestroyImmediate(parent.transform.GetChild(0).gameObject);
        }

        PanelManager.GetInstance().ShowPanel(Config.BackpackPanel, false);
    }

    private void CheckList(CaptainCountry country)
    {
        tmpList.Clear();
        List<Officer> list = captainController.GetOfficerList();
        foreach(Officer captain in list)
        {
            // The nationality is stored as an int, so the enum is cast before comparing.
            if(captain.officerInfo.nationality == (int)country)
            {
                tmpList.Add(captain);
            }
        }

        // The order comes from Officer's own default comparison.
        tmpList.Sort();

    }
}
