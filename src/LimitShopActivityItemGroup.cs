/*
 * Activity group for the limited shop discount type; Refresh fills the inherited grid with one
 * goods item per entry in the shop manager's goodsList.
 */
using UnityEngine;

public class LimitShopActivityItemGroup : AbsActivityItemGroup
{
    private UIItemListPool itemListPool = new UIItemListPool();

    public override void Init()
    {
        itemListPool.Init(Config.LimitShopGoodsItem, 1, grid.gameObject);
    }

   


    public override void Refresh()
    {
        itemListPool.Refresh(limitActivityController.limitShopManager.goodsList, "SetItem", string.Empty);
        grid.Reposition();
    }

    /// <summary>
    /// Lets LimitActivityPanel's group lookup match this group to LIMIT_SHOP_DISCOUNT.
    /// </summary>
    public override ActivityType GetActivityType()
    {
        return ActivityType.LIMIT_SHOP_DISCOUNT;
    }

    LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
