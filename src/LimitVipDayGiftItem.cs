/*
 * Renders one VIP day gift offer in a pooled list and starts its purchase. The pool passes in a
 * LimitVipDateGiftData through SetItemValue. Refresh turns it into the buy or disabled button, the
 * price and VIP labels, and the first reward. OnBuyVipGift spends diamonds, then asks the server
 * to buy the day gift for that VIP level.
 */
using UnityEngine;

public class LimitVipDayGiftItem : MonoBehaviour, IItemValue {
    public RewardItem rewardItem;
    public UILabel labOriginalPrice;
    public UILabel labVipPrice;
    public UILabel labVip;
    public GameObject buyEnable;
    public GameObject buyDisable;

    private LimitVipDateGiftData limitVipDateGiftData;
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="item"></param>
    public void SetItemValue(object item) {
        // The cast throws if the pool passes anything other than a LimitVipDateGiftData.
        limitVipDateGiftData = (LimitVipDateGiftData)item;
        Refresh();
    }

    public object GetItemValue() {
        return limitVipDateGiftData;
    }

    public void Refresh() {
        if (limitVipDateGiftData.IsBuyEnable) {
            buyEnable.SetActive(true);
            buyDisable.SetActive(false);
        } else {
            buyEnable.SetActive(false);
            buyDisable.SetActive(true);
        }
        // NGUI [s]…[-] markup strikes through the original price; for example, 120 shows as a
        // crossed-out 120 beside the current price.
        labOriginalPrice.text = "[s]"+limitVipDateGiftData.originalPrice+"[-]";
        labVipPrice.text = limitVipDateGiftData.currentPrice.ToString();
        labVip.text = "VIP" + limitVipDateGiftData.vipLv;
        // Only the first reward is shown. When an offer has no rewards, rewardItem keeps whatever
        // it showed before.
        if (limitVipDateGiftData.GetRewardDataList().Count > 0) {
            rewardItem.SetItemValue(limitVipDateGiftData.GetRewardDataList()[0]);
        }
    }


    public void OnBuyVipGift() {
        // The request is sent only when UseCurrency returns true for the current price. This
        // object and the name BuyVipGift are passed along with the price.
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, limitVipDateGiftData.currentPrice, gameObject, "BuyVipGift")) {
            LimitActivityAction.GetInstance().ApplyBuyVipDayGift(limitVipDateGiftData.vipLv);
        }
    }

    public void BuyVipGift() {
        LimitActivityAction.GetInstance().ApplyBuyVipDayGift(limitVipDateGiftData.vipLv);
    }

    private CurrencyController currencyController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }
}
