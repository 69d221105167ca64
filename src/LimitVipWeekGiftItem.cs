/*
 * Renders one VIP week gift offer and starts its purchase, showing several rewards at once.
 * SetItemValue stores the offer and calls Refresh, which sets the price and VIP labels, the buy or
 * disabled button, and one RewardItem slot per reward. OnBuyVipGift spends diamonds before asking
 * to buy the week gift for that VIP level.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitVipWeekGiftItem : MonoBehaviour, IItemValue {
    public UILabel labOriginalPrice;
    public UILabel labVipPrice;
    public UILabel labVip;

    /// <summary>
    /// Reward slots wired in the prefab; their count caps how many rewards can appear.
    /// </summary>
    public List<RewardItem> rewardItemList;

    public GameObject buyEnable;
    public GameObject buyDisable;

    private LimitVipDateGiftData limitVipDateGiftData;

    public void SetItemValue(object item) {
        limitVipDateGiftData = (LimitVipDateGiftData)item;
        Refresh();
    }

    public object GetItemValue() {
        return limitVipDateGiftData;
    }

    public void Refresh() {
        labOriginalPrice.text = "[s]" + limitVipDateGiftData.originalPrice + "[-]";
        labVipPrice.text = limitVipDateGiftData.currentPrice.ToString();
        labVip.text = "VIP" + limitVipDateGiftData.vipLv;
        if (limitVipDateGiftData.IsBuyEnable) {
            buyEnable.SetActive(true);
            buyDisable.SetActive(false);
        } else {
            buyEnable.SetActive(false);
            buyDisable.SetActive(true);
        }
        List<RewardData> rewardDataList = limitVipDateGiftData.GetRewardDataList();
        // Slots past the reward count are hidden. For example, 4 slots and 2 rewards show slots 0
        // and 1 and hide slots 2 and 3. Rewards beyond the slot count are not shown at all.
        for (int i = 0; i < rewardItemList.Count; i++) {
            if (i < rewardDataList.Count) {
                rewardItemList[i].gameObject.SetActive(true);
                rewardItemList[i].SetItemValue(rewardDataList[i]);
            } else {
                rewardItemList[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnBuyVipGift() {
        // Nothing is sent unless UseCurrency returns true for the current price.
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, limitVipDateGiftData.currentPrice, gameObject, "BuyVipGift")) {
            LimitActivityAction.GetInstance().ApplyBuyVipWeekGift(limitVipDateGiftData.vipLv);
        }
        
    }

    public void BuyVipGift() {
        LimitActivityAction.GetInstance().ApplyBuyVipWeekGift(limitVipDateGiftData.vipLv);
    }

    private CurrencyController currencyController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }
}
