/*
 * Energy-claim activity page: it shows the hour window and the energy amount. It switches between
 * the claim button and the claimed marker using the activity controller's isCanClaimEnergy.
 * OnDrink sets a flag on the controller before sending the claim request.
 */
using UnityEngine;

/// <summary>
/// 领取体力(喝酒)活动页: 当前时段, 可领的体力, 领取按钮 (ActivityPanel 的 CLAIM_ENERGY 页)
/// </summary>
public class DrinkItemGroup : AbsActivityItemGroup
{
    public UILabel labTime;
    public UILabel labEnergy;
    public GameObject drinkButton;
    public GameObject drunkObj;

    public override void Refresh()
    {
        // Hours are padded to two digits, so 9 and 14 show as "09:00 - 14:00".
        labTime.text = activityController.claimEnergyStartTime.ToString("00") + ":00 - " + activityController.claimEnergyEndTime.ToString("00") + ":00";
        labEnergy.text = "+" + activityController.claimEnergyValue;
        drinkButton.SetActive(activityController.isCanClaimEnergy);
        drunkObj.SetActive(!activityController.isCanClaimEnergy);
    }

    public void OnDrink()
    {
        activityController.isChickGetDrink = true;
        activityController.ApplyDrinking();
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.CLAIM_ENERGY;
    }
}
