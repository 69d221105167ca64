/*
 * Shows one ScoreShopGoods entry's price, limit and reward, and sends a purchase request keyed by
 * the reward's id rather than goods.id.
 */
using UnityEngine;

public class ScoreShopGoodsItem : MonoBehaviour
{
    public UILabel needVoucherLabel;

    public UILabel limitCountLabel;

    public RewardItem rewardItem;

    private ScoreShopGoods goods;

    public void SetItem(ScoreShopGoods tGoods)
    {
        goods = tGoods;
        needVoucherLabel.text = goods.needVoucher.ToString();
        limitCountLabel.text = goods.limitCount.ToString();
        rewardItem.SetItemValue(goods.rewardData);
    }

    /// <summary>
    /// SetItem must have run first; this only sends the request and does not update the view.
    /// </summary>
    public void Buy()
    {
        LimitActivityAction.GetInstance().BugScoreShopGoods(goods.rewardData.rewardId);
    }
}
