/*
 * Shows an exchange entry with its credit cost under the base reward view, and sends an exchange
 * request carrying that cost when triggered.
 */
using UnityEngine;

public class LuckyDrawItem : RewardItem
{
    public UILabel luckyDrawCreditLabel;
    public LuckyDrawItem() { }
    public override void Refresh()
    {
        base.Refresh();
        if (luckyDrawCreditLabel != null)
        {
            luckyDrawCreditLabel.text = Config.ConfigString[7111].Replace("{A}", rewardData.LuckyDrawCost.ToString());
        }
    }
    public void Exchange()
    {
        LuckyDrawAction.GetInstance().ApplyLuckyDrawExchange(rewardData.LuckyDrawCost);
    }
}
