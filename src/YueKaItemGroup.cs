/*
 * Fills the month card panel from the Fund handler and recharge entry 6, and lets the player buy
 * or claim the card. Refresh shows the day count, then either the amount from YueKaMoney or the
 * titles and daily diamonds built from entry 6, with fixed fallback texts when the entry is
 * missing. It finishes with the first-purchase or owned layout. ToRurchase checks a regional
 * recharge switch and the remaining days before starting purchase 6, and GetReward claims it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YueKaItemGroup : AbsActivityItemGroup
{
    public UILabel dayLabel;

    public GameObject GetBtn;
    public GameObject RurchaseBtn;
    public GameObject EndBtn;

    public GameObject FristObj;
    public GameObject NoFristObj;

    public GameObject ProviderObj;
    public UIGrid ProviderGrid;
    public GameObject AliPayObj;
    public GameObject PayPalObj;
    public UILabel labelNum;
    public UILabel dimLabel;
    public UILabel dayDimLabel;
    public UILabel uiTitles;
    public UILabel uiTitle0;
    public UILabel uiTitle1;

    public GameObject DimDay;
    public GameObject newDimDay;
    public GameObject newDimDay2;


    FundController fundController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController;
        }
    }

    ChongZhiController chongzhiController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController;
        }
    }
    public override void Init()
    {

    }

    public override void Refresh()
    {
        dayLabel.text = fundController.yueKaDay.ToString();
        // A non-zero YueKaMoney fills labelNum and skips all of the title and daily-diamond text
        // below.
        if (fundController.YueKaMoney != 0)
        {
            labelNum.text = fundController.YueKaMoney.ToString();
        }
        else
        {
            string defaultTitle = Config.ConfigString[6670];
            string title2 = Config.ConfigString[6671];
            if(RechargePool.GetChongZhiInfo(6) != null)
            {
                ChongZhiInfo cz = RechargePool.GetChongZhiInfo(6);
                string title0 = string.Empty;
                // The area picks the fixed text placed into {1}, and any area not listed uses the
                // same text as China.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
                {
                    title0 = defaultTitle.Replace("{1}", "₩72600");
                }
                else if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
                {
                    title0 = defaultTitle.Replace("{1}", "$54.45");
                }
                else if (AccountControl.GetInstance().GetAreaType() == AreaType.China)
                {
                    title0 = defaultTitle.Replace("{1}", "￥330");
                }
                else if (AccountControl.GetInstance().GetAreaType() == AreaType.Formosa)
                {
                    title0 = defaultTitle.Replace("{1}", "NT$ 1650");
                }
                else
                {
                    title0 = defaultTitle.Replace("{1}", "￥330");
                    uiTitles.text = Config.ConfigString[6669].Replace("{A}", "3300");
                }

                // The second title uses the entry's own currency symbol and amount, so it follows
                // the recharge data, not the area.
                string title3 = title2.Replace("{1}", cz.fuhao + cz.money);
                uiTitle0.text = title0;
                uiTitle1.text = title3;
                uiTitles.text = Config.ConfigString[6669].Replace("{A}", "3300");
                dayDimLabel.text = RechargePool.GetChongZhiInfo(6).dayDiamond.ToString();
            }
            else
            {
                // Without entry 6, both labels get fixed fallback texts and the titles keep their
                // previous text.
                labelNum.text = "￥30";
                dayDimLabel.text = "100";
            }            
        }
        // Days left mean the card is active: the claim button shows until today's reward has been
        // taken, and then the ended button replaces it; with no days left, the first-purchase
        // layout shows.
        if (fundController.yueKaDay > 0)
        {
            NGUITools.SetActive(FristObj, false);
            NGUITools.SetActive(NoFristObj, true);
            NGUITools.SetActive(DimDay, true);
            NGUITools.SetActive(newDimDay, false);
            NGUITools.SetActive(newDimDay2, false);
            if (!fundController.isGetYueKaToday)
            {
                NGUITools.SetActive(GetBtn, true);
                NGUITools.SetActive(EndBtn, false);
            }
            else
            {
                NGUITools.SetActive(GetBtn, false);
                NGUITools.SetActive(EndBtn, true);
            }
        }
        else
        {
            NGUITools.SetActive(newDimDay, true);
            NGUITools.SetActive(newDimDay2, true);
            NGUITools.SetActive(DimDay, false);
            NGUITools.SetActive(FristObj, true);
            NGUITools.SetActive(NoFristObj, false);
            NGUITools.SetActive(GetBtn, false);
            NGUITools.SetActive(EndBtn, false);
        }
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.MONTH_CARD;
    }

    public void GetReward()
    {
        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        FundAction.GetInstance().GetYueKa(6);
    }

    public void ToRurchase()
    {
        // In Russian and European areas, a closed recharge switch shows tip 19 and returns before
        // the day check.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            if (!RussConfig.OpenRecharge)
            {
                TipManager.GetInstance().ShowTip(19);
                return;
            }
        }

        // Otherwise buying needs 5 or fewer days left; with 6 days left, for example, tip 5809 is
        // shown.
        if (fundController.yueKaDay <= 5)
        {
            ChongZhiController.InitiatePurchase(6);
        }
        else
        {
            TipManager.GetInstance().ShowTip(5809);
        }
    }

    public void ToAliPay()
    {
        NGUITools.SetActive(ProviderObj, false);
        OpenXLiveController.GetInstance().ToAliPayProvider();
    }

    public void ToPayPal()
    {
        NGUITools.SetActive(ProviderObj, false);
        OpenXLiveController.GetInstance().ToPayPalProvider();
    }

    public void ShowProvider(List<string> idList)
    {

        NGUITools.SetActive(ProviderObj, true);
        // When the first two ids are Alipay and PayPal in either order, each object gets a leading
        // 1 or 2 matching that order before the grid is repositioned; shorter lists or other ids
        // keep the current names.
        if (idList.Count > 1)
        {
            if (idList[0].Equals("Alipay") && idList[1].Equals("PayPal"))
            {
                AliPayObj.name = "1AliPayOb";
                PayPalObj.name = "2AliPayOb";
            }
            else if (idList[1].Equals("Alipay") && idList[0].Equals("PayPal"))
            {
                AliPayObj.name = "2AliPayOb";
                PayPalObj.name = "1AliPayOb";
            }
        }
        ProviderGrid.Reposition();
    }

    public void CloseProvider()
    {
        NGUITools.SetActive(ProviderObj, false);
    }
}
