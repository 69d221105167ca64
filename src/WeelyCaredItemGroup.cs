/*
 * Fills the weekly card panel from the Fund handler and recharge data, and lets the player buy or
 * claim the card. Refresh sets the day count and builds the price titles from recharge entry 100,
 * or from entry 6 when 100 is missing. It then shows either the first-purchase layout or the owned
 * layout with a claim or claimed button. ToRurchase and GetReward act on entry 100, and the
 * provider methods open, order and close the payment picker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeelyCaredItemGroup : AbsActivityItemGroup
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

        dayLabel.text = fundController.weeklyDay.ToString();
        string defaultTitle = Config.ConfigString[6670];
        string title1 = Config.ConfigString[6669];
        string title2 = Config.ConfigString[6671];
        // Entry 100 takes priority over entry 6; when neither exists, the title and daily-diamond
        // labels keep their previous text.
        if(RechargePool.GetChongZhiInfo(100) != null)
        {
            ChongZhiInfo cz = RechargePool.GetChongZhiInfo(100);
            string title0 = string.Empty;
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.Android_DraviTra)
            {
                // The {1} and {A} placeholders get fixed text here, while the second title below
                // uses the entry's own currency symbol and amount.
                title0 = defaultTitle.Replace("{1}", "$19.99");
                uiTitles.text = title1.Replace("{A}", "1350");
            }
            else
            {
                title0 = defaultTitle.Replace("{1}", "$19.99");
                uiTitles.text = title1.Replace("{A}", "1350");
            }

            string title3 = title2.Replace("{1}", cz.fuhao + cz.money);
            uiTitle0.text = title0;
            uiTitle1.text = title3;
            dayDimLabel.text = RechargePool.GetChongZhiInfo(100).dayDiamond.ToString();
            Debug.Log(RechargePool.GetChongZhiInfo(100).dayDiamond.ToString() + "*******************************");
        }
        else if(RechargePool.GetChongZhiInfo(6)!=null)
        {
            ChongZhiInfo cz = RechargePool.GetChongZhiInfo(6);
            string title0 = string.Empty;
            // In the entry 6 path, the area and channel test picks the fixed text for the first
            // title, and only the matching branch also sets uiTitles.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.Android_DraviTra)
            {
                title0 = defaultTitle.Replace("{1}", "$19.99");
                uiTitles.text = title1.Replace("{A}", "1350");

            }
            else
            {
                title0 = defaultTitle.Replace("{1}", "￥330");
            }

            string title3 = title2.Replace("{1}", cz.fuhao + cz.money);
            uiTitle0.text = title0;
            uiTitle1.text = title3;
            dayDimLabel.text = RechargePool.GetChongZhiInfo(6).dayDiamond.ToString();
            Debug.Log(RechargePool.GetChongZhiInfo(6).dayDiamond.ToString() + "///////////////////////////////////");
        }
        
        // Days left mean the card is active: the claim button shows until today's reward has been
        // taken, and then the ended button replaces it.
        if (fundController.weeklyDay > 0)
        {
            NGUITools.SetActive(FristObj, false);
            NGUITools.SetActive(NoFristObj, true);
            NGUITools.SetActive(DimDay, true);
            NGUITools.SetActive(newDimDay, false);
            NGUITools.SetActive(newDimDay2, false);
            if (!fundController.isGetWeeklyToday)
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
            // No days left shows the first-purchase layout with both claim buttons hidden.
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
        return ActivityType.Diamond_Weekly_Cared;
    }

    public void GetReward()
    {
        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        // Claims against entry 100, the same entry that ToRurchase buys.
        FundAction.GetInstance().GetYueKa(100);
    }

    public void ToRurchase()
    {
        // Buying is allowed only with 5 or fewer days left; at 6 or more, tip 5809 is shown
        // instead.
        if (fundController.weeklyDay <= 5)
        {
            ChongZhiController.InitiatePurchase(100);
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
