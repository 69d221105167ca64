/*
 * Drives a goods-card activity whose activityType picks between MoneyGoodsCardData with recharge
 * entry 8 and WeekGoodsCardData with recharge entry 9. Refresh reads the chosen card data from the
 * Fund handler and fills the tip, VIP, day and price labels. It then shows either the claim button
 * while days remain or the buy button, and lists the card's rewards through a pooled item list.
 * GetReward and ToRurchase send the claim or start a purchase for the same card, and the provider
 * methods open, order and close a payment-provider picker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DaojuYuekaItemGroup : AbsActivityItemGroup
{
    public UILabel labTip;
    public UILabel labVip;
    public UILabel labClaim;
    public UILabel labButton;

    public UILabel labPrice;

    public UIButton buttonClaim;
    public GameObject buttonBuy;

    public GameObject ProviderObj;
    public UIGrid ProviderGrid;
    public GameObject AliPayObj;
    public GameObject PayPalObj;
    /// <summary>
    /// Any value other than MONTH_ITEM_CARD sends Refresh, ToRurchase and the price lookup down the
    /// WeekGoodsCardData path with recharge entry 9; GetReward passes the value on as it is.
    /// </summary>
    public ActivityType activityType = ActivityType.MONTH_ITEM_CARD;

    UIItemListPool itemListPool = new UIItemListPool();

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
        // The pool has to be set up here before Refresh calls itemListPool.Refresh; it builds
        // RewardItem entries under grid.
        itemListPool.Init(Config.RewardItem, 1, grid.gameObject);
    }

    public override void Refresh()
    {
        // Starts as the money card data; the non-monthly branch below replaces it, so every label
        // after the branch reads the card chosen by activityType.
        GoodsCardData data = fundController.MoneyGoodsCardData;

        if (activityType == ActivityType.MONTH_ITEM_CARD)
        {
            labTip.text = Config.ConfigString[3612].Replace("{NAME}", Config.ConfigString[3611]);

			ChongZhiInfo chongzhiInfo =  RechargePool.GetChongZhiInfo(8);

			// Without a recharge entry, labPrice keeps whatever text it already had.
			if(chongzhiInfo != null)
			{
				labPrice.text = chongzhiInfo.fuhao + chongzhiInfo.money;
			}
        }
        else
        {
            labTip.text = Config.ConfigString[3626].Replace("{NAME}", Config.ConfigString[3625]);

			ChongZhiInfo chongzhiInfo =  RechargePool.GetChongZhiInfo(9);

            data = fundController.WeekGoodsCardData;
			if(chongzhiInfo != null)
			{
				labPrice.text = chongzhiInfo.fuhao + chongzhiInfo.money;
			}
        }

        labVip.text = Config.ConfigString[3613].Replace("{1}", data.vipRank.ToString());
        labClaim.text = Config.ConfigString[3614].Replace("{DAY}", data.goodsYueKaDay.ToString());

        //1
        if (data.goodsYueKaDay > 0)
        {
            // Remaining days mean the card is owned, so the buy button is hidden, and the claim
            // collider is switched off once today's reward has been taken.
            buttonBuy.SetActive(false);

            if (data.isGetGoodsYueKaToday)
            {
                buttonClaim.GetComponent<BoxCollider>().enabled = false;
                labButton.text = Config.ConfigString[1629];
            }
            else
            {
                buttonClaim.GetComponent<BoxCollider>().enabled = true;
                labButton.text = Config.ConfigString[1007];
            }

            // Turning the claim button off and on makes Unity run OnDisable and OnEnable on its
            // components after the collider and label changes above.
            buttonClaim.gameObject.SetActive(false);
            buttonClaim.gameObject.SetActive(true);
        }
        else
        {
            // With no days left, the button label shows the currency symbol and amount of recharge
            // entry 8 or 9, or the fixed text 30 when that entry is missing.
            buttonBuy.SetActive(true);

            int cardId = activityType == ActivityType.MONTH_ITEM_CARD ? 8 : 9;
            if (RechargePool.GetChongZhiInfo(cardId) != null)
            {
                labButton.text =  RechargePool.GetChongZhiInfo(cardId).fuhao + RechargePool.GetChongZhiInfo(cardId).money.ToString();
            }
            else
            {
                labButton.text = "30";
            }
        }

        //2
        itemListPool.Refresh(data.goodsYuekaRewardList);
    }

    public override ActivityType GetActivityType()
    {
        return activityType;
    }

    public void GetReward()
    {
        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        // Sends the claim for the card kind held in activityType; nothing on this panel is updated
        // here.
        FundAction.GetInstance().ApplyClaimGoodsYueKa(activityType);
    }

    public void ToRurchase()
    {
        if (activityType == ActivityType.MONTH_ITEM_CARD)
        {
            // A purchase starts only while five or fewer days remain; with 6 days left, for
            // example, the call does nothing and shows no message.
            if (fundController.MoneyGoodsCardData.goodsYueKaDay <= 5)
            {
                ChongZhiController.InitiatePurchase(8);
            }
        }
        else
        {
            if (fundController.WeekGoodsCardData.goodsYueKaDay <= 5)
            {
                ChongZhiController.InitiatePurchase(9);
            }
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
