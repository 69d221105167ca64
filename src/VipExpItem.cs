/*
 * Shows the VIP experience activity. Refresh fills the received and maximum experience, the VIP
 * level and the daily amount from the activity controller's vipExpData, and OnClaim asks the
 * controller to claim the experience.
 */
using UnityEngine;

public class VipExpItem : AbsActivityItemGroup {

    public UILabel labDayExp;
    public UILabel labCurrentExp;
    public UILabel labMaxExp;
    public UILabel labVip;
    public GameObject claimBtn;
    public GameObject disClaimBtn;

    public override ActivityType GetActivityType() {
        return ActivityType.VIP_EXP;
    }

    public override void Init() {
        
    }

    public override void Refresh() {
        VipExpData data = activityController.vipExpData;

        labCurrentExp.text = TipInfo.ReplaceWildcard(Config.ConfigString[3586], data.currentReciveExp.ToString());
        labMaxExp.text = TipInfo.ReplaceWildcard(Config.ConfigString[3587], data.maxReciveExp.ToString());

        labVip.text = "VIP" + data.currentVip;
        // When claiming is not enabled, the daily label shows configured text and only the
        // disabled button is visible.
        if (data.IsClaimEnable) {
            labDayExp.text = data.dayExp.ToString();
            claimBtn.SetActive(true);
            disClaimBtn.SetActive(false);
        } else {
            labDayExp.text = Config.ConfigString[1648];
            claimBtn.SetActive(false);
            disClaimBtn.SetActive(true);
        }
    }

    public void OnClaim() {
        activityController.ApplyClaimVipExp();
    }
}
