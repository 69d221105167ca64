/*
 * A quantity-and-pay popup for the shop goods currently held by the shop controller. A caller sets
 * the sell/use mode and line visibility through ShowSellAndUsePropTip, which leads to Show: it
 * resets the count to 1, picks the sub-panel, starts the show animation and fills the labels
 * through Refresh. The plus, minus, max and slider handlers keep sellNum and the slider value in
 * step and redraw the total after each change. OnPay may first ask for confirmation, then onPayAck
 * spends the currency, sends the purchase and calls Hide. Hide plays the animations backwards and
 * then destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ShopGoodsPayItem : MonoBehaviour
{
    public UILabel Label_Name;
    public UILabel Label_Count;
    public UIIcon Icon;
    public UINum picNum;
    public UINum TilPicNum;
    public UILabel label_pic;
    public UILabel label_til;
    public UISprite border;
    public Animation aniLine;
    public Animation aniDetail;
    /// <summary>
    /// Set from ShowSellAndUsePropTip before Show runs, because Show and both animation coroutines
    /// read them.
    /// </summary>
    public GameObject sellObj;//点击需立即使用物品 ui
    public GameObject useObj;
    public UILabel numLabel;
    public UILabel labelMin;
    public UILabel labMax;
    public UISlider silderNum;
    public UISprite CurrencySprite;
    public UISprite perCurrencySprite;
    bool isHideLine = false;
    bool isSell = false;

    /// <summary>
    /// Chosen quantity, kept between 1 and the goods' buyTimes by the handlers below.
    /// </summary>
    int sellNum = 0;
    int maxNum = 0;
    
    private ShopController shopController
    {
        get { return (ShopController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop); }
    }

    public void ShowSellAndUsePropTip(bool isSell, bool isHideLine)
    {
        this.isSell = isSell;
        this.isHideLine = isHideLine;
        // Gives the slider one step for each possible count, so a slider value always maps to a
        // whole quantity.
        silderNum.numberOfSteps = shopController.CurShopGoods.buyTimes;
        Show();
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void Refresh()
    {
        labelMin.text = "1";
        labMax.text = shopController.CurShopGoods.buyTimes.ToString();
        
        RefreshCurItem();
        RefreshCurNum();
    }

    private void RefreshCurItem()
    {
        if (shopController.CurShopGoods != null)
        {
            Label_Name.text = shopController.CurShopGoods.mallGoodInfo.name;
            Label_Count.text = shopController.CurShopGoods.buyTimes.ToString();
            Icon.SetIcon(shopController.CurShopGoods.GetRewardData().GetRewardInfo(), 68, 68);
            label_pic.text = Currency.ToChineseK(shopController.CurShopGoods.mallGoodInfo.normalBuyPrice);
            border.spriteName = Config.GetQualityForSpriteName(shopController.CurShopGoods.GetRewardData().GetQuality());
            CurrencySprite.spriteName = Currency.GetspriteName((Currency.CURRENCY_TYPE)shopController.CurShopGoods.mallGoodInfo.currencyTypeId);
            if (perCurrencySprite != null)
            {
                perCurrencySprite.spriteName = Currency.GetspriteName((Currency.CURRENCY_TYPE)shopController.CurShopGoods.mallGoodInfo.currencyTypeId);
            }
        }
    }

    public void RefreshCurNum()
    {
        numLabel.text = sellNum.ToString();
        label_til.text = GameManager.GetInstance().GetPlayer().ToChineseK(sellNum * shopController.CurShopGoods.mallGoodInfo.normalBuyPrice);
    }

    public void Show()
    {
        // The count resets to 1 every time the popup opens, before Refresh draws it.
        sellNum = 1;
        gameObject.SetActive(true);
        if (isSell)
        {
            sellObj.SetActive(true);
            useObj.SetActive(false);
        }
        else
        {
            sellObj.SetActive(false);
            useObj.SetActive(true);
        }
        if (isHideLine)
        {
            aniLine.gameObject.SetActive(false);
        }
        else
        {
            aniLine.gameObject.SetActive(true);
        }
        // The coroutine only starts here; Refresh fills the labels in the same frame while the
        // line animation plays.
        StartCoroutine(PlayAnimationShow());
        Refresh();
    }

    public void Hide()
    {
        StartCoroutine(PlayAnimationHide());
    }

    public void AddNum()
    {
        if (sellNum < shopController.CurShopGoods.buyTimes)
        {
            sellNum++;
            // Maps the count 1..buyTimes onto the slider range 0..1; with buyTimes 5 and sellNum
            // 3, the value is (3-1)/(5-1) = 0.5.
            silderNum.value = (sellNum - 1) * 1.0f / (shopController.CurShopGoods.buyTimes - 1);
            RefreshCurNum();
        }
    }

    public void SubNum()
    {
        if (sellNum > 1)
        {
            sellNum--;
            silderNum.value = (sellNum - 1) * 1.0f / (shopController.CurShopGoods.buyTimes - 1);
            RefreshCurNum();
        }
    }
    public void MaxNum()
    {
        silderNum.value = 1;
        sellNum = shopController.CurShopGoods.buyTimes;
        RefreshCurNum();
    }
    /// <summary>
    /// Inverse of the mapping in AddNum: with buyTimes 5 and slider 0.5, RoundToInt(0.5*4)+1 = 3,
    /// so a drag snaps to the nearest whole count.
    /// </summary>
    public void OnVlueChange()
    {
        sellNum = Mathf.RoundToInt(silderNum.value * (shopController.CurShopGoods.buyTimes - 1)) + 1;
        RefreshCurNum();
    }


    public void OnPay()
    {
        // In the Korea area a confirmation tip shows the total price first, unless the NextDoTip
        // preference is non-zero; everywhere else the purchase goes ahead at once.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
        {
            int confirmStatu = PlayerPrefs.GetInt("NextDoTip", 0);
            if (confirmStatu == 0)
            {
                TipManager.GetInstance().ShowUseDimTip(sellNum * shopController.CurShopGoods.mallGoodInfo.normalBuyPrice);
                // The tip calls onPayAck when the player confirms, so nothing is spent until then.
                UseDimTip.onUseDim = onPayAck;
            }
            else
            {
                onPayAck();
            }
        }
        else
        {
            onPayAck();
        }

    }

    public void onPayAck()
    {
        if (shopController.CurShopGoods != null)
        {
            // Total cost is count times unit price in the goods' own currency. This popup and the
            // method name BuyGoodsInShopByDim are also handed to UseCurrency.
            if (currencyController.UseCurrency((Currency.CURRENCY_TYPE)shopController.CurShopGoods.mallGoodInfo.currencyTypeId,
                sellNum * shopController.CurShopGoods.mallGoodInfo.normalBuyPrice, gameObject, "BuyGoodsInShopByDim"))
            {
                // The request is sent only when UseCurrency returns true; in both branches the
                // popup closes.
                ShopAction.GetInstance().BuyGoodsInShop((short)shopController.CurShopGoods.id, (short)sellNum, 0);
                Hide();
            }
            else
            {
                Hide();
            }
            MusicManager.instance.Play(AudioConfig.forge, null);
        }
    }

    public void BuyGoodsInShopByDim()
    {
        // Same request as in onPayAck, except that the last argument is 1 instead of 0.
        ShopAction.GetInstance().BuyGoodsInShop((short)shopController.CurShopGoods.id, (short)sellNum, 1);//增加钻石购买通知逻辑服务器
        Hide();
    }

    /// <summary>
    /// Plays the line animation to its end first, checking each frame, and then starts the detail
    /// animation.
    /// </summary>
    IEnumerator PlayAnimationShow()
    {
        if (!isHideLine)
        {
            aniLine["LineAni"].speed = 1.0f;
            aniLine.Play();
            while (aniLine.isPlaying)
            {
                yield return 1;
            }
        }

        aniDetail["SellAnimation"].speed = 1.0f;
        aniDetail.Play();
    }

    IEnumerator PlayAnimationHide()
    {
        // Speed -1 with the time set to the clip length plays the clip backwards from its last
        // frame, reversing the show order.
        aniDetail["SellAnimation"].speed = -1.0f;
        aniDetail["SellAnimation"].time = aniDetail["SellAnimation"].length;
        aniDetail.Play();
        while (aniDetail.isPlaying)
        {
            yield return 1;
        }

        if (!isHideLine)
        {
            aniLine["LineAni"].speed = -1.0f;
            aniLine["LineAni"].time = aniLine["LineAni"].length;
            aniLine.Play();
            while (aniLine.isPlaying)
            {
                yield return 1;
            }
        }
        // The popup destroys itself once both animations have finished, so it cannot be shown
        // again after Hide.
        Destroy(this.gameObject);
    }
    private ActivityController activityController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; } }
    private CurrencyController currencyController
    {
        get { return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY); }
    }
}
