/*
 * Drives the promotion screen for the officer held in OfficerHandler.prometeTargetOfficer: it
 * shows which same-name captains are queued for consumption, how many the current star level
 * needs, and owned against needed promotion items. Refresh rebuilds the consume slots and, only
 * while the picker window is open, the list of same-name captains to choose from. Opening or
 * closing the picker re-runs Refresh, so both stay in step. OnPromote checks captains first and
 * items second, and sends the promotion request only when both suffice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 船长升阶：消耗同名船长与道具提升晋升星级
/// </summary>
public class CaptainPromotePanel : BasePanel
{
    public PrometCaptainDetail captainDetail;
    public UIGrid consumeGrid;
    public UILabel labNeedCaptain;
    public UILabel labNeedItem;
    //选择消耗船长的窗口
    public GameObject addCaptainObj;
    public UIGrid addCaptainGrid;

    private UIItemListPool consumePool = new UIItemListPool();
    private UIItemListPool addCaptainPool = new UIItemListPool();

    private OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    /// <summary>
    /// Read from the officer handler on every access, so a new target set there is seen by the next
    /// Refresh.
    /// </summary>
    private Officer target
    {
        get { return captainController.prometeTargetOfficer; }
    }

    public override IEnumerator Init()
    {
        consumePool.Init("PrometConsumeCaptainItem", 0, consumeGrid.gameObject);
        addCaptainPool.Init(Config.ConsumeCaptainDetailItem, 0, addCaptainGrid.gameObject);
        addCaptainObj.SetActive(false);
        // Both pools start with zero items; Refresh sizes them.
        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
        // With no target the base refresh still runs, but nothing captain-specific is drawn.
        if (target == null)
        {
            return;
        }
        captainDetail.Refresh(target);
        int needCaptain = target.officerInfo.GetPromoteNeedCaptainNum(target.promotionStarlv);
        List<Officer> consumeList = captainController.GetConsumeCaptainList(target.infoId);
        //已选的船长，空位显示为空
        List<GameObject> slots = consumePool.Refresh(needCaptain);
        for (int i = 0; i < needCaptain && i < slots.Count; i++)
        {
            slots[i].GetComponent<PrometConsumeCaptainItem>().SetItemValue(i < consumeList.Count ? consumeList[i] : null);
        }
        consumeGrid.Reposition();
        labNeedCaptain.text = consumeList.Count + "/" + needCaptain;
        labNeedItem.text = GetOwnItemNum() + "/" + target.officerInfo.GetPromoteNeedItemNum(target.promotionStarlv);
        if (addCaptainObj.activeSelf)
        {
            addCaptainPool.Refresh(captainController.GetSameNameCaptain(target.infoId, target.id), "SetItemValue", string.Empty);
            addCaptainGrid.Reposition();
        }
    }

    private int GetOwnItemNum()
    {
        BackpackData data = backpackController.GetData(target.officerInfo.consumeItemId);
        return data == null ? 0 : data.num;
    }

    //选择消耗的同名船长
    public void ShowAddCaptainTip()
    {
        addCaptainObj.SetActive(true);
        Refresh();
    }

    public void OnCloseAddCaptainTip()
    {
        addCaptainObj.SetActive(false);
        Refresh();
    }

    //解锁专属技能的说明
    public void ShowOpenSkill(int index)
    {
        TipManager.GetInstance().ShowOpenSkillTip(target, index);
    }

    public void OnPromote()
    {
        int needCaptain = target.officerInfo.GetPromoteNeedCaptainNum(target.promotionStarlv);
        // Missing captains open the picker instead of sending, and missing items open the item's
        // detail tip.
        if (captainController.GetConsumeCaptainList(target.infoId).Count < needCaptain)
        {
            ShowAddCaptainTip();
            return;
        }
        if (GetOwnItemNum() < target.officerInfo.GetPromoteNeedItemNum(target.promotionStarlv))
        {
            TipManager.GetInstance().ShowAllGoodsDetailTip(ItemPool.GetBackPackInfo(target.officerInfo.consumeItemId));
            return;
        }
        captainController.ApplyCaptainPromote(target.id);
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
