/*
 * Lists activity entries in a table. Init attaches an item pool to the table, and Refresh pushes
 * the activity controller's info list into the pool and repositions the table to lay the entries
 * out.
 */
using UnityEngine;

public class NoticeItemGroup : MonoBehaviour
{
    public UITable table;

    private UIItemListPool itemListPool = new UIItemListPool();

    public void Init()
    {
        itemListPool.Init(Config.ActivityItem, 1, table.gameObject);
    }

    public void Refresh()
    {
        var activityInfoList = activityController.GetActivityInfoList();

        itemListPool.Refresh(activityInfoList);

        table.Reposition();
    }

    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
