/*
 * Shows the captain recruiting discount. When tapped, it sends three school requests and opens the
 * school panel on its captain view, all from a coroutine.
 */
using System.Collections;
using UnityEngine;

public class RecruitHalvedItemActivityItemGroup : AbsActivityItemGroup
{
    public UIIcon icon;

    public UILabel discountLabel;

    public override void Init()
    {
    }

    public override void Refresh()
    {
        icon.SetIcon(Config.CaptainIconBigPath + "C_A_13", -1, -1, -1, -1, -1);
        // The discount is read as parts of 10000, and the label shows the share taken off in whole
        // percent using integer division: a value of 7550 gives 2450 / 100 = 24, so "-24%".
        discountLabel.text = "-" + (10000 - limitActivityController.GetDisCount(ActivityType.RECRUIT_HALVED)) / 100 + "%";
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.RECRUIT_HALVED;
    }

    public void ToGuanka()
    {
        // Runs on GameManager, so the coroutine keeps going even if this group is hidden or
        // destroyed.
        GameManager.GetInstance().StartCoroutine(ToCaptain());
    }

    public IEnumerator ToCaptain()
    {
        SchoolHandler schoolController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();
        // Waits until the panel is shown before fetching it, so GetPanel finds it; the explicit
        // cast throws if the panel is not a SchoolPanel.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false, false));
        BasePanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel);
        SchoolPanel schoolPanel = (SchoolPanel)panel;
        schoolPanel.OnCheckCaptains();
    }

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
