/*
 * GUANKA_DOUBLE_GOLD activity entry: Refresh sets a fixed captain icon and ToGuanka opens the
 * GuankaMapPanel directly, with no level check and no data request first.
 */
using UnityEngine;

public class GuankaDoubleGoldActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public override void Init()
    {
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "B_shui01", -1, -1, -1, -1, -1);
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.GUANKA_DOUBLE_GOLD;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel, false, false);
    }
}
