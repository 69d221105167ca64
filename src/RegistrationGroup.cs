/*
 * Lists sign-in rewards. Init sizes the item pool to the controller's RegistList count at that
 * moment, and Refresh pushes each list entry into a cell through SetItemValue.
 */
using UnityEngine;

public class RegistrationGroup : AbsActivityItemGroup 
{
    UIItemListPool ItemPool = new UIItemListPool();

    public override void Init()
    {
        ItemPool.Init(Config.RegistrationItem, activityController.RegistList.Count, grid.gameObject);
    }

    public override void Refresh()
    {
        ItemPool.Refresh(activityController.RegistList, "SetItemValue");
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.SEVEN_DAY;
    }
}
