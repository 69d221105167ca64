/// <summary>
/// Energy-halved activity entry: Refresh shows a fixed icon and a discount label computed from the
/// limit activity controller, and ToGuanka opens the GuankaMapPanel with no level check.
/// </summary>
public class EenergyHalvedItemActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public UILabel discountLabel;

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    public override void Init()
    {
        
    }

    public override void Refresh()
    {
        
        icon.SetIcon(Config.CaptainIconBigPath + "B_shui01", -1, -1, -1, -1, -1);

        // With a discount value of 5000 the label reads -50%; integer division truncates, so 7550
        // gives 24 and shows -24%.
        discountLabel.text = "-" + (10000 - limitActivityController.GetDisCount(ActivityType.ENERGY_HALVED))/100+"%";
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.ENERGY_HALVED;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel, false, false);
    }


}
