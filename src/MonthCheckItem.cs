/*
 * Renders one monthly check-in slot and reacts to taps on it. SetItemValue fills in the count,
 * icon, quality border and VIP badge, and chooses captain or sailor styling from the reward's info
 * type. It highlights the slot when it is the claimable one: the unchecked slot that is the same
 * object as entry MonthCheckCount of the month data, while today is not yet checked. Tapping that
 * slot sends a check-in request, tapping any other unchecked slot shows the reward detail tip, and
 * tapping a checked slot does nothing. Slots that are neither checked nor claimable are greyed out
 * through isNoOpen.
 */
using UnityEngine;

public class MonthCheckItem : MonoBehaviour
{
    public UILabel label_count;
    public UIIcon icon;
    public GameObject Select;
    public GameObject Vip;
    public UILabel label_vip;
    public UISprite sprite_quality;
    public GameObject State;

    //捕卒样式
    public GameObject Obj_Sailor;
    //船长样式
    public GameObject Obj_Captain;
    //捕卒属性
    public UISprite Sailor_Property;
    //捕卒品质
    public UISprite Sailor_Quality;
    //船长品质
    public UISprite Captain_Quality;

    private MonthCheckData data;

    public void SetItemValue(MonthCheckData item)
    {
        data = item;
        label_count.text = Currency.ToChineseK((int)data.rewardData.rewardCount);
        string t_vipText = Config.ConfigString[1261];

        if (data.VipLv > 0)
        {
            Vip.SetActive(true);
        }
        else
        {
            Vip.SetActive(false);
        }
        if (data.IsCheck)
        {
            State.SetActive(true);
        }
        else
        {
            State.SetActive(false);
        }
        // The VIP text is filled in even when VipLv is 0 and the badge is hidden.
        label_vip.text = t_vipText.Replace("{a}", data.VipLv.ToString());
        icon.SetIcon(data.rewardData.GetRewardInfo());
        sprite_quality.spriteName = data.rewardData.GetActivityBorder();

        if (data.rewardData.GetRewardInfo() is OfficerInfo)
        {
            OfficerInfo tInfo = (OfficerInfo)data.rewardData.GetRewardInfo();

            Obj_Captain.SetActive(true);
            Obj_Sailor.SetActive(false);

            //船长品质
            Captain_Quality.spriteName = tInfo.GetQualitySpriteName();
        }
        else if (data.rewardData.GetRewardInfo() is SailorInfo)
        {
            SailorInfo tInfo = (SailorInfo)data.rewardData.GetRewardInfo();

            Obj_Captain.SetActive(false);
            Obj_Sailor.SetActive(true);

            //捕卒属性
            if (tInfo.quality == 5)
            {
                // Only quality-5 sailors show the small type sprite; sailors of any other quality
                // hide it.
                Sailor_Property.gameObject.SetActive(true);
                Sailor_Property.spriteName = tInfo.GetTinyTypeSpriteName();
            }
            else
            {
                Sailor_Property.gameObject.SetActive(false);
            }
            //捕卒品质
            Sailor_Quality.spriteName = tInfo.GetQualitySpriteName();
        }
        else if (data.rewardData.GetRewardInfo() is WarshipInfo)
        {
            // Warships, like any unlisted reward type, show neither the captain nor the sailor
            // styling.
            WarshipInfo tInfo = (WarshipInfo)data.rewardData.GetRewardInfo();

            Obj_Captain.SetActive(false);
            Obj_Sailor.SetActive(false);
        }
        else
        {
            Obj_Captain.SetActive(false);
            Obj_Sailor.SetActive(false);
        }
        if (!data.IsCheck)
        {
            // This is an identity comparison that indexes GetMonthData() by MonthCheckCount, so
            // the list needs more entries than that count. For example, with a count of 3, the
            // fourth slot is highlighted until today's check is made.
            if (data == activityController.GetMonthData()[activityController.MonthCheckCount] && !activityController.IsMonthChecked)
            {
                Select.gameObject.SetActive(true);
            }
            else
            {
                Select.gameObject.SetActive(false);
            }
        }
        else
        {
            Select.gameObject.SetActive(false);
        }

        if (isNoOpen)
        {
            // The grey tint depends on the area: China uses a fixed 50% grey, and every other area
            // uses the configured grey.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.China)
            {
                icon.icon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
            else
            {
                icon.icon.color = Config.GetColorOfGray();
            }
            
        }
        else
        {
            icon.icon.color = Color.white;
        }
    }

    public object GetItemValue()
    {
        return data;
    }

    public void OnClick()
    {
        if (!data.IsCheck)
        {
            // This is the same claimable test as in SetItemValue; only the claimable slot sends
            // ApplyCheck.
            if (data == activityController.GetMonthData()[activityController.MonthCheckCount] && !activityController.IsMonthChecked)
            {
                ActivityAction.GetInstance().ApplyCheck();
            }
            else
            {
                TipManager.GetInstance().ShowAllGoodsDetailTip(data.rewardData.GetRewardInfo());
            }
        }
    }

    /// <summary>
    /// 是否未开启
    /// </summary>
    public bool isNoOpen
    {
        // Returns true only for an unchecked slot that is not the claimable one; checked slots and
        // the claimable slot both give false.
        get
        {
            if (!data.IsCheck)
            {
                if (data == activityController.GetMonthData()[activityController.MonthCheckCount] && !activityController.IsMonthChecked)
                {
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
            return false;
        }
    }

    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
