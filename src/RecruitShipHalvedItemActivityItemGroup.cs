/*
 * Shows the ship recruiting discount, worked out like the other recruit groups, and opens
 * DrawBlueMapPanel directly without sending any requests first.
 */
using UnityEngine;

public class RecruitShipHalvedItemActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public UILabel discountLabel;

    public override void Init()
    {
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "C_G_01", -1, -1, -1, -1, -1);
        // A value of 10000 shows "-0%"; anything lower shows the percent taken off, rounded down.
        discountLabel.text = "-" + (10000 - limitActivityController.GetDisCount(ActivityType.RECRUIT_SHIP_HALVED)) / 100 + "%";
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.RECRUIT_SHIP_HALVED;
    }

    public void ToGuanka()
    {
        PanelManager.GetInstance().ShowPanel(Config.DrawBlueMapPanel, false, false);
    }

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
