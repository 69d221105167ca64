/*
 * Lists every exchange row held by SpringManager.Instance in a pooled grid, one SpringFestivalItem
 * per row; the rows come from the singleton, not from the limit activity controller.
 */
using UnityEngine;

public class SpringFestivalItemGroup : AbsActivityItemGroup
{
    private UIItemListPool itemListPool = new UIItemListPool();

    public override void Init()
    {
        // The pool starts with one prebuilt item, and Refresh passes each SpringItemData to
        // SetItemValue.
        itemListPool.Init(Config.SpringFestivalItem, 1, grid.gameObject);
    }

    public override void Refresh()
    {
        itemListPool.Refresh(SpringManager.Instance.GetSpringItemDataList(), "SetItemValue", string.Empty);
        grid.Reposition();
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.SPRING_FESTIVAL;
    }

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
