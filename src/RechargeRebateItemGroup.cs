/*
 * Shows the recharge rebate activity from the controller's rechargeRebateData and opens the
 * recharge panel on request; Init does nothing, so all display work happens in Refresh.
 */
using System;
using UnityEngine;

public class RechargeRebateItemGroup : AbsActivityItemGroup
{
    public UILabel labTip;

    public UILabel labCurRebateDiam;

    public override void Init()
    {
    }

    public override void Refresh()
    {
        // The {A} placeholder takes the percent and {B} takes the cap as formatted by
        // Currency.ToChineseK; curRebateDiam is shown unformatted.
        string newValue = Config.ConfigString[3607].Replace("{A}", limitActivityController.rechargeRebateData.percent.ToString());
        string text = newValue.Replace("{B}", Currency.ToChineseK(limitActivityController.rechargeRebateData.maxDiamond));
        labTip.text = text;
        labCurRebateDiam.text = limitActivityController.rechargeRebateData.curRebateDiam.ToString();
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.RECHARGE_REBATE;
    }

    public void OnShowRecharge()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, false, false);
    }

    /// <summary>
    /// Fetched from the player's handlers on every access; it is null if that handler is not a
    /// LimitActivityController.
    /// </summary>
    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
