/*
 * Fills a button grid with one item per limited-activity type and widens a background sprite to
 * fit the buttons.
 */
using UnityEngine;

public class LimitButtonGroup : MonoBehaviour
{
    public UIGrid grid;
    public UISprite bgSprite;
    private UIItemListPool itemListPool = new UIItemListPool();
    public void Init()
    {
        itemListPool.Init(Config.LimitActivityButtonItem, 1, grid.gameObject);

    }

    public void Refresh()
    {
        itemListPool.Refresh(limitActivityController.GetLimitActivityTypeList(), "SetItemValue", string.Empty);
        // Width is measured from the grid's bounds before Reposition and padded by 150, e.g. 400
        // becomes 550.
        bgSprite.width = (int) NGUIMath.CalculateRelativeWidgetBounds(grid.transform).size.x + 150;
        grid.Reposition();
    }

    LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
