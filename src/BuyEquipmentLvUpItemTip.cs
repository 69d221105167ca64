/*
 * A popup for buying a missing equipment upgrade item from the shop. ShowTip finds the shop goods
 * whose goodIds matches the item and resets the quantity to 1. The add and subtract buttons change
 * the quantity and reprice it. Buying charges the currency first and only then sends the shop
 * request.
 */
using UnityEngine;

/// <summary>
/// 装备强化材料不足时的购买弹窗：显示材料与商城价格，确认后按数量购买
/// </summary>
public class BuyEquipmentLvUpItemTip : MonoBehaviour
{
    public UIIcon icon;
    public UILabel nameLabel;
    public UILabel numLabel;
    public UILabel priceLabel;
    private MallGoodsInfo goods;
    private int num = 1;

    public void ShowTip(BackpackInfo info)
    {
        goods = null;
        // Takes the first matching goods. If there is none, goods stays null, the price shows "-"
        // and OnBuy does nothing.
        foreach (MallGoodsInfo mall in ShopGoodsPool.GetAllInfo())
        {
            if (mall.goodIds == info.id)
            {
                goods = mall;
                break;
            }
        }
        nameLabel.text = info.name;
        icon.SetIcon(Config.PropIconPath + info.icon, 68, 68);
        num = 1;
        RefreshNum();
    }

    private void RefreshNum()
    {
        numLabel.text = num.ToString();
        // Total price is the unit price times the quantity, e.g. 30 × 3 = 90.
        priceLabel.text = goods != null ? (goods.normalBuyPrice * num).ToString() : "-";
    }

    public void OnAdd()
    {
        // No upper limit on the quantity here.
        num++;
        RefreshNum();
    }

    public void OnSub()
    {
        // Never goes below 1.
        num = Mathf.Max(1, num - 1);
        RefreshNum();
    }

    /// <summary>
    /// 购买：货币不足时提示
    /// </summary>
    public void OnBuy()
    {
        if (goods == null)
        {
            return;
        }
        CurrencyController currencyController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        // The request is sent and the popup closed only when UseCurrency returns true; otherwise
        // the popup stays open.
        if (currencyController.UseCurrency((Currency.CURRENCY_TYPE)goods.currencyTypeId, goods.normalBuyPrice * num))
        {
            // The goods id and quantity are narrowed to short for the request.
            ShopAction.GetInstance().BuyGoodsInShop((short)goods.id, (short)num, 0);
            OnClose();
        }
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
