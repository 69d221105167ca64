/*
 * Displays one VIP gift entry from a VipData value given through SetItemValue: level titles, one
 * of three purchase states, a background that alternates with the level, and up to
 * rewardItemList.Count rewards. OnBuy asks the activity panel to show the purchase prompt for this
 * level and price.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipGiftItem : MonoBehaviour, IItemValue
{
    public List<RewardItem> rewardItemList;
    public UIGrid grid;
    public UILabel labTitle;
    public UILabel labVipRank;
    public GameObject boughtObj;
    public GameObject buyEnableObj;
    public GameObject buyDisableObj;

    public GameObject uiBgSpriteL;
    public GameObject uiBgSpriteD;

    private VipData vipData;

    VipController vipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController;
        }
    }

    public void SetItemValue(System.Object item)
    {
        // The item must be a VipData, or the cast throws; Refresh runs at once, so every call
        // redraws the entry.
        vipData = (VipData)item;

        Refresh();
    }

    public System.Object GetItemValue()
    {
        return vipData;
    }

    public void Refresh()
    {
        // Any exception while formatting the two titles is swallowed, so the state, background and
        // rewards below still update.
        try
        {
            labTitle.text = string.Format("VIP{0} {1}", vipData.vipLv, Config.ConfigString[3546]);
            labVipRank.text = string.Format("VIP{0} {1}", vipData.vipLv, Config.ConfigString[3547]);
        }
        catch { }
        
        // Bought takes priority over can-buy, and a bought entry also clears the rank label set
        // just above.
        if (vipData.IsBought)
        {
            labVipRank.text = string.Empty;
            buyEnableObj.SetActive(false);
            buyDisableObj.SetActive(false);
            boughtObj.SetActive(true);
        }
        else if (vipData.IsCanBuyGift)
        {
            boughtObj.SetActive(false);
            buyDisableObj.SetActive(false);
            buyEnableObj.SetActive(true);
        }
        else
        {
            boughtObj.SetActive(false);
            buyEnableObj.SetActive(false);
            buyDisableObj.SetActive(true);
        }
        
        // Odd levels use the L background and even levels the D one: for level 1, (1 + 1) % 2 ==
        // 0, while level 2 fails the test.
        if ((vipData.vipLv + 1) % 2 == 0)
        {
            uiBgSpriteL.SetActive(true);
            uiBgSpriteD.SetActive(false);
        }
        else
        {
            uiBgSpriteD.SetActive(true);
            uiBgSpriteL.SetActive(false);
        }
        
        List<RewardData> list = vipData.GetRewardDataList();
        // Slots beyond the reward count are hidden, and rewards beyond the slot count are not
        // shown.
        for (int i = 0; i < rewardItemList.Count; i++)
        {
            if (i < list.Count)
            {
                rewardItemList[i].gameObject.SetActive(true);
                rewardItemList[i].SetItemValue(list[i]);
            }
            else
            {
                rewardItemList[i].gameObject.SetActive(false);
            }
        }
        grid.Reposition();
    }

    public void OnBuy()
    {
        ActivityPanel activityPanel = PanelManager.GetInstance().GetPanel(Config.ActivityPanel) as ActivityPanel;
        // Nothing happens if the activity panel is not found.
        if (activityPanel != null)
        {
            activityPanel.OnShowBuyGiftTip(vipData.vipLv, vipData.giftPrice);
        }
    }
}
