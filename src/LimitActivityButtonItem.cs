/*
 * A UI list item for one limited-time activity button. SetItemValue stores the LimitActivityData
 * and Refresh draws the name, icon, claim red point, day text and selection highlight from it,
 * hiding the object when the data is null. When the button is clicked, OnCheckToggle uses the
 * activity type to choose which request to send and which panel to open. Captain and ship types go
 * to their own panels through LimitCaptainController. The other types are recorded as the current
 * type on LimitActivityController before LimitActivityPanel is shown.
 */
using UnityEngine;
using GameClientNet;

public class LimitActivityButtonItem : MonoBehaviour, IItemValue {

    public UILabel labName;
    public UILabel labName2;
    public UIIcon icon;
    public GameObject RedPointObj;
    public UILabel dayLabel;

    public GameObject selectObj;

    private LimitActivityData limitActivityData;
    private int index;

    public void SetItemValue(object item) {
        limitActivityData = (LimitActivityData)item;
        Refresh();
    }

    public object GetItemValue() {
        return limitActivityData;
    }

    public void Refresh() {
        // A null item hides the whole button instead of drawing empty labels.
        if (limitActivityData != null) {
            this.gameObject.SetActive(true);
            labName.text = limitActivityData.name;

            // The second label, the icon, the day label and the select marker are optional, so
            // each is tested before use. labName and RedPointObj are used without a test.
            if (labName2) {
                labName2.text = limitActivityData.name;
            }
            if (icon) {
                // The icon path is the config folder, then the data's icon name, then a literal
                // "2" suffix.
                icon.SetIcon(Config.ActivityIconPath + limitActivityData.icon + "2");
            }

            if (limitActivityData.IsCanClaim) {
                RedPointObj.SetActive(true);
            } else {
                RedPointObj.SetActive(false);
            }
            string tempStr = Config.ConfigString[2533];
            if (dayLabel) {
                // The template from config string 2533 gets its {a} placeholder replaced by the
                // day count. With day 3, every {a} becomes 3.
                dayLabel.text = tempStr.Replace("{a}", limitActivityData.day.ToString());
            }
            if (selectObj)
            {
                // Highlighted only when this item's type matches the type LimitActivityController
                // currently shows.
                if (limitActivityController.currentLimitActivityType == (ActivityType)limitActivityData.activityType)
                {
                    selectObj.SetActive(true);
                }
                else
                {
                    selectObj.SetActive(false);
                }
            }
        } else {
            this.gameObject.SetActive(false);
        }
    }

    public void OnCheckToggle() {

        // The check runs before the current type is updated below, so it compares against the
        // previously shown activity. The festival view is closed when switching away from anything
        // other than SPRING_FESTIVAL.
        if (limitActivityController.currentLimitActivityType != ActivityType.SPRING_FESTIVAL && LimitActivityPanel.GetInstance() != null) {
            LimitActivityPanel.GetInstance().CloseFestival();
        }

        // The captain and ship types skip LimitActivityPanel and do not change the controller's
        // current type.
        if (limitActivityData.activityType == (byte)ActivityType.LIMIT_CAPTAIN)
        {
            limitCaptainController.ApplyLimitCaptainData();
            PanelManager.GetInstance().ShowPanel(Config.LimitCaptainPanel);
        }
        else if (limitActivityData.activityType == (byte)ActivityType.LIMIT_SHIP)
        {
            limitCaptainController.ApplyLimitShipData();
            PanelManager.GetInstance().ShowPanel(Config.LimitShipPanel);
        }
        else
        {
            if (LimitActivityPanel.GetInstance() != null)
            {
                LimitActivityPanel.GetInstance().ReSetPos();
            }
            // Both types share the ship shop request, since their data comes from the same 6601
            // response.
            if (limitActivityData.activityType == (byte)ActivityType.LIMIT_SHIP_GIFT || limitActivityData.activityType == (byte)ActivityType.LIMIT_SHOP_DISCOUNT)
            {
                LimitActivityAction.GetInstance().ApplyLimitShip();
            }
            else if (limitActivityData.activityType == (byte)ActivityType.PURCHASE_LOTTERY)
            {
                LimitActivityAction.GetInstance().ApplyPurchaseLottery();
            }
            else if (limitActivityData.activityType == (byte)ActivityType.VIP_DAY_GIFT)
            {
                LimitActivityAction.GetInstance().ApplyVipDayGift();
            }
            else if (limitActivityData.activityType == (byte)ActivityType.VIP_WEEK_GIFT)
            {
                LimitActivityAction.GetInstance().ApplyVipWeekGift();
            }
            else if (limitActivityData.activityType == (byte)ActivityType.ISLAND_RESOURCES_DISCOUNT
                || limitActivityData.activityType == (byte)ActivityType.LORE_RESOURCES_DISCOUNT
                || limitActivityData.activityType == (byte)ActivityType.TREASURE_RESOURCES_DISCOUNT
                || limitActivityData.activityType == (byte)ActivityType.SHIP_DISCOUNT)
            {
                LimitActivityAction.GetInstance().ApplyDiscount((ActivityType)limitActivityData.activityType);
            }
            else if (limitActivityData.activityType == (byte)ActivityType.SCORE_SHOP)
            {
                LimitActivityAction.GetInstance().ApplyScoreShop();
            }
            else if (limitActivityData.activityType == (byte)ActivityType.RECHARGE_REBATE)//充值返利
            {
                LimitActivityAction.GetInstance().ApplyRechargeRebate();
            }
            else if (limitActivityData.activityType == (byte)ActivityType.SPRING_FESTIVAL) {
                LimitActivityAction.GetInstance().ApplyRefreshSpringFestival();
            }else if(limitActivityData.activityType == (byte)ActivityType.AUCTION_SEPCIAL_PRICE)
            {
                // Auction special price data is fetched through StoredValueRankingAction rather
                // than LimitActivityAction.
                StoredValueRankingAction.f_instance.GetStoreValueRankingData();
            }
            // Set for every type in this branch, including types with no request above, so the
            // panel opens on the clicked activity.
            limitActivityController.currentLimitActivityType = (ActivityType)limitActivityData.activityType;
            PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel);
        }
    }

    public void ShowActiveRrewardPanel()
    {
        PanelManager.GetInstance().ShowPanel(Config.ActiveRrewardPanel);
    }

    private LimitActivityController limitActivityController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }

    private LimitCaptainController limitCaptainController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LimitCaptain) as LimitCaptainController; }
    }
}
