/*
 * Shows how many sailors are checked for dismissal and the gold and sailor soul the controller
 * says will be returned. Confirming asks the controller to dismiss them, then destroys the tip.
 */
using UnityEngine;

/// <summary>
/// 批量解雇水手：显示返还的金币与兵魂，确认后解雇
/// </summary>
public class BatchFireSailorTip : MonoBehaviour
{
    public UILabel labCount;
    public UILabel labGold;
    public UILabel labSoul;

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }

    public void Refresh()
    {
        // Refresh must run after the sailors are checked, because it only copies the controller's
        // current values into the labels.
        labCount.text = sailorController.GetCheckedSailorDataList().Count.ToString();
        labGold.text = sailorController.totalReturnGold.ToString();
        labSoul.text = sailorController.returnSailorSoul.ToString();
    }

    public void OnConfirm()
    {
        sailorController.ApplyDismissalSailor();
        OnClose();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
