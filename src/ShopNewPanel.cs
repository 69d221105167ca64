/*
 * Shop panel whose content follows ShopNewController.curShopType. Init prepares the goods item
 * pool before the base init. Refresh shows the shop name and next refresh time and fills the grid:
 * from ShopController's wares for the cross-nation union war shop, otherwise from the shop's own
 * goods. It then shows how much the player holds of the currency the first item costs.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 新商店界面：联盟商店、船长商店、跨国联盟战商店（ShopNewController.curShopType）
/// </summary>
public class ShopNewPanel : BasePanel
{
    public UILabel labTitle;
    public UILabel labRefreshTime;
    public UILabel labCurrency;
    public UIGrid goodsGrid;

    private UIItemListPool itemListPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        itemListPool.Init(Config.ShopGoodsItem, 0, goodsGrid.gameObject);
        return base.Init();
    }

    public override IEnumerator Show()
    {
        // Hides the player title bar before the base Show runs.
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        ShopNew shop = shopNewController.GetShop(shopNewController.curShopType);
        labTitle.text = shop.shopName;
        labRefreshTime.text = shop.Next_Refresh_Time;
        // Diamonds are used when the list is empty or the first goods has no shop row. Only the
        // first item's currency is checked, even if later items cost something else.
        Currency.CURRENCY_TYPE currencyType = Currency.CURRENCY_TYPE.DIAMOND;
        if (shopNewController.curShopType == ShopType.CrossNationUnionWar)
        {
            List<ShopWares> waresList = shopController.shopWaresList;
            itemListPool.Refresh(waresList, "SetItemValue");
            if (waresList.Count > 0) currencyType = waresList[0].needCurrency.type;
        }
        else
        {
            itemListPool.Refresh(shop.Shop_GoodsList, "SetItemValue");
            if (shop.Shop_GoodsList.Count > 0 && shop.Shop_GoodsList[0].shopGoodInfo != null)
                currencyType = (Currency.CURRENCY_TYPE)(byte)shop.Shop_GoodsList[0].shopGoodInfo.currencyTypeId;
        }
        // Repositioned after the pool refresh so the grid lays out the current number of items.
        goodsGrid.Reposition();
        labCurrency.text = Currency.ToChineseK(GameManager.GetInstance().GetPlayer().GetCurrentCurrencyNum((int)currencyType));
    }

    private ShopNewController shopNewController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew) as ShopNewController; }
    }

    private ShopController shopController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController; }
    }
}
