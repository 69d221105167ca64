/*
 * Requests the tier list each time the panel is shown. Refresh redraws from the controller: the
 * current value, the next tier's requirement and rewards, and a claim button only when a tier is
 * claimable. A claim goes through the action, whose reply updates the controller and refreshes the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活跃奖励界面: the active value, the next tier with its rewards and the claim button
/// </summary>
public class ActiveRrewardPanel : BasePanel
{
    public UILabel labValue;
    public UILabel labNeed;
    public UIGrid rewardGrid;
    public GameObject claimButton;
    private UIItemListPool rewardPool = new UIItemListPool();

    ActiveRrewardController activeRrewardController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ActiveRreward) as ActiveRrewardController; }
    }

    public override IEnumerator Init()
    {
        rewardPool.Init(Config.RewardItem, 4, rewardGrid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        ActiveRrewardAction.GetInstance().ApplyActiveRreward();
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        ActiveRrewardController c = activeRrewardController;
        labValue.text = c.curValue.ToString();
        ActivityRewardData next = c.GetNext();
        // With no next tier, the requirement label is blank and the reward grid is emptied.
        labNeed.text = next == null ? string.Empty : next.price.ToString();
        rewardPool.Refresh(next == null ? new List<RewardData>() : next.rewardList, "SetItemValue");
        rewardGrid.Reposition();
        // GetNext prefers a claimable tier, so when this button shows, the tier being displayed is
        // the one OnClaim requests.
        claimButton.SetActive(c.GetClaimable() != null);
    }

    public void OnClaim()
    {
        // Claims the first claimable tier, if any. The UI updates only when the server's reply
        // arrives.
        ActivityRewardData data = activeRrewardController.GetClaimable();
        if (data != null)
            ActiveRrewardAction.GetInstance().ApplyClaimActiveRreward(data.id);
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
}
