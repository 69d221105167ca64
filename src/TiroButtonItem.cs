/*
 * Acts as one tab button in the tiro panel's list of limited activities. SetItemValue stores a
 * LimitActivityData, and Refresh shows its name, two icon variants, a red point when the activity
 * can be claimed, and a highlight when it matches the controller's current tiro type. A null value
 * hides the button, which the panel relies on to count open buttons. Clicking runs OnCheckToggle,
 * which requests data for the chosen activity, makes it current and shows the tiro panel.
 */
using UnityEngine;

public class TiroButtonItem : MonoBehaviour, IItemValue {

    public UILabel labName;
    public UILabel labName2;
    public UIIcon icon;
    public UIIcon icon2;
    public GameObject RedPointObj;
    public GameObject selectObj;

    private LimitActivityData limitActivityData;
    private int index;

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="item"></param>
    public void SetItemValue(object item) {
        limitActivityData = (LimitActivityData)item;

        Refresh();
    }

    public object GetItemValue() {
        return limitActivityData;
    }

    public void Refresh() {
        if (limitActivityData != null) {
            gameObject.SetActive(true);
            labName.text = limitActivityData.name;
            // labName2, both icons and selectObj may be left unassigned in the prefab; each is
            // skipped when missing.
            if (labName2) {
                labName2.text = limitActivityData.name;
            }
            if (icon) {
                // Icon names add "1" and "2" to the activity's icon; for example, icon "abc" loads
                // abc1 and abc2 under ActivityIconPath.
                icon.SetIcon(Config.ActivityIconPath + limitActivityData.icon + "1", -1, -1);
            }
            if (icon2) {
                icon2.SetIcon(Config.ActivityIconPath + limitActivityData.icon + "2", -1, -1);
            }

            if (limitActivityData.IsCanClaim) {
                RedPointObj.SetActive(true);
            } else {
                RedPointObj.SetActive(false);
            }
            string modelName = Config.ConfigString[2533];
            if (selectObj) {
                // Compares the byte value of currentTiroType with activityType, so only the
                // current activity's button is highlighted.
                if ((byte)limitActivityController.currentTiroType == limitActivityData.activityType) {
                    selectObj.SetActive(true);
                } else {
                    selectObj.SetActive(false);
                }
            }
        } else {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only the tiro and slot machine activities request data here; any other type just becomes
    /// current and shows the panel.
    /// </summary>
    public void OnCheckToggle() {
        //若是枪手榜
        if (limitActivityData.activityType == (byte)ActivityType.TIRO) {
            LimitActivityAction.GetInstance().ApplyTiroData();
        } else if (limitActivityData.activityType == (byte)ActivityType.SLOT_MACHINE) {
            activityController.ApplySlotsInfo();
        }
        // Setting the type before ShowPanel lets the panel's Show keep it, as long as data for
        // that type exists.
        limitActivityController.currentTiroType = (ActivityType)limitActivityData.activityType;
        PanelManager.GetInstance().ShowPanel(Config.TiroPanel);
    }

    private LimitActivityController limitActivityController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    private ActivityController activityController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
