/*
 * Shows the sailor recruiting discount. When tapped, it sends the same school requests as the
 * captain group and opens the school panel on its sailor view.
 */
using System.Collections;
using UnityEngine;

public class RecruitSailorHalvedItemActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public UILabel discountLabel;

    public override void Init()
    {
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "B_shui01", -1, -1, -1, -1, -1);
        // Read as parts of 10000: a value of 5000 gives (10000 - 5000) / 100 = 50, so "-50%".
        discountLabel.text = "-" + (10000 - limitActivityController.GetDisCount(ActivityType.RECRUIT_SAILOR_HALVED)) / 100 + "%";
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.RECRUIT_SAILOR_HALVED;
    }

    public void ToGuanka()
    {
        // Started on GameManager so it outlives this group's GameObject.
        GameManager.GetInstance().StartCoroutine(ToSailor());
    }

    public IEnumerator ToSailor()
    {
        SchoolHandler schoolController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();
        // The requests go out first; the sailor view is switched to only after the panel has
        // finished showing.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false, false));
        BasePanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel);
        SchoolPanel schoolPanel = (SchoolPanel)panel;
        schoolPanel.OnCheckSailors();
    }

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
