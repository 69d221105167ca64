/// <summary>
/// GUANKA_DOUBLE_ITEM activity entry: Refresh sets a fixed captain icon and ToGuanka opens the
/// GuankaMapPanel directly, with no level check or other condition.
/// </summary>
public class GuankaDoubleItemActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public override void Init()
    {
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "A_shui01", -1, -1, -1, -1, -1);
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.GUANKA_DOUBLE_ITEM;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel, false, false);
    }
}
