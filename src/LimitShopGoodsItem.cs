/*
 * Shows one limited-shop good with its prices and discount, and sends its id to
 * LimitActivityAction when bought.
 */
using UnityEngine;

public class LimitShopGoodsItem : MonoBehaviour
{

    public RewardItem rewardItem;
    public UILabel limitCountLabel;
    public UILabel ortPriceLabel;
    public UILabel priceLabel;
    public UILabel discountLabel;


    private LimitShopGoodsData limitShopGoodsData;


    public void SetItem(LimitShopGoodsData data)
    {
        limitShopGoodsData = data;
        rewardItem.SetItemValue(data.rewardData);
        limitCountLabel.text = data.limitCount.ToString();
        // NGUI's [s] tag strikes through the original price.
        ortPriceLabel.text = "[s]" + data.orgPrice.ToString();
        priceLabel.text = data.price.ToString();

        // Discount is the rounded percentage off: a price of 80 against 100 gives 1 - 0.8 = 0.2,
        // shown as "-20%".
        discountLabel.text = "-" + Mathf.Round((1 - (float)data.price / (float)data.orgPrice * 1.0f) * 100.00f).ToString() +"%";
    }

    public void Buy()
    {
        LimitActivityAction.GetInstance().BuyLimitShopGoods((ushort)limitShopGoodsData.id);
    }
}
