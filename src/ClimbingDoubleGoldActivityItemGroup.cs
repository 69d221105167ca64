/*
 * Climbing double-gold activity entry: Refresh sets a fixed icon. ToGuanka opens the climbing camp
 * check panel only when the player's level reaches the unlock level of construction open entry 20,
 * and otherwise floats that entry's notice.
 */
using UnityEngine;

public class ClimbingDoubleGoldActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    private ClimbingController climbingController
    {
        get
        {
            // Resolved on each access; the as-cast yields null if the handler is of another type.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }


    public override void Init()
    {
    
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "A_pao01", -1, -1, -1, -1, -1);
    }

    public override ActivityType GetActivityType()
    {
       return ActivityType.CLIMBING_DOUBLE_GOLD;
    }

    public void ToGuanka()
    {
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo(20);

        if (GameManager.GetInstance().GetPlayer().level >= info.lv)
        {
            climbingController.ApplyClimbingData();
            PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel, false, false);
        } 
        else
        {
            TipManager.GetInstance().ShowFloatTip(info.notice);
        }
    }
}
