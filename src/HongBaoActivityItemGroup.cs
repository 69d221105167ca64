/*
 * HONG_BAO activity entry with empty Init and Refresh; its only action, ToGuanka, opens the
 * GuankaMapPanel.
 */
using UnityEngine;

public class HongBaoActivityItemGroup : AbsActivityItemGroup
{
    public override void Init()
    {
       
    }

    public override void Refresh()
    {

    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.HONG_BAO;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel, false, false);
    }
}
