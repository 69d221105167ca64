/// <summary>
/// 成长基金界面: the ActivityPanel of the grow-up activities
/// </summary>
public class ActivityGrowUpPanel : ActivityPanel
{
    public ActivityGrowUpPanel()
    {
        panelType = ActivityController.ActivityPanelType.GrowUp;
    }
}
