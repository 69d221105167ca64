/*
 * Shows the monthly check-in grid. Refresh looks up the month's info, marks the first
 * MonthCheckCount slots as checked and the rest as unchecked, then hands the list to the item pool
 * and prints the count.
 */
using UnityEngine;

public class MonthCheckGroup : AbsActivityItemGroup
{
    public UILabel label_count;

    private UIItemListPool itemListPool = new UIItemListPool();

    public override void Init()
    {
        itemListPool.Init(Config.MonthCheckItem, 1, grid.gameObject);
    }

    public override void Refresh()
    {
        // A null info skips the grid but still updates the count label.
        MonthCheckInfo info = MonthCheckPool.GetInfo(activityController.MonthId);
        if (info != null)
        {
            var dataList = info.DataList;

            for (int i = 0; i < dataList.Count; i++)
            {
                if (i < activityController.MonthCheckCount)
                {
                    dataList[i].IsCheck = true;
                }
                else
                {
                    dataList[i].IsCheck = false;
                }
            }

            itemListPool.Refresh(dataList);
        }
        label_count.text = activityController.MonthCheckCount.ToString();
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.MONTH_CHECK;
    }
}
