/*
 * Holds the seven-entry regression reward list. Init creates seven pooled cells under the grid,
 * and Refresh feeds the controller's regression list into them through SetItemValue.
 */
using System.Collections.Generic;

public class RegressionRewardPanel : AbsActivityItemGroup
{

    private UIItemListPool itemListPool = new UIItemListPool();

    public List<RewardData> cur = new List<RewardData>();

    public override void Init()
    {
        itemListPool.Init(Config.RegressionSevenDayRewardItem, 7, grid.gameObject);
    }

    public override void Refresh()
    {
        List<RegressionRewardDataInfo> infolist = activityController.getApplyRreressionList();
        // 刷新列表
        itemListPool.Refresh(infolist, "SetItemValue");
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.Regression_SEVEN_DAY;
    }
}
