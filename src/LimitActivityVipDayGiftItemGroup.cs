/*
 * Shows the VIP day gift offers as a grid of pooled items. Init sets up a pool of the day gift
 * item prefab under the grid, and each Refresh fills that pool from the limit activity
 * controller's gift list and re-lays out the grid.
 */
using UnityEngine;

public class LimitActivityVipDayGiftItemGroup : AbsActivityItemGroup {
    private UIItemListPool itemListPool = new UIItemListPool();
    public override void Init() {
        itemListPool.Init(Config.LimitVipDayGiftItem, 1, grid.gameObject);
    }

    public override void Refresh() {
        itemListPool.Refresh(limitActivityController.limitVipDateGiftManager.GetLimitVipDateGiftDataList());
        grid.Reposition();
    }

    public override ActivityType GetActivityType() {
        return ActivityType.VIP_DAY_GIFT;
    }


    /// <summary>
    /// Looked up from the player on every access rather than stored.
    /// </summary>
    private LimitActivityController limitActivityController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
