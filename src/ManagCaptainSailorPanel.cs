/*
 * Drives a panel that shows either a captain list or a sailor group, picked by the school
 * handler's manageOfficer value. Init publishes the instance and initialises the child widgets.
 * Refresh first forces captain mode and hides hideButtonList while the officer handler has a
 * promote-rank or exercise selection flag set. It then activates one root and refreshes its list,
 * plus any detail item already open. Both exit paths, OnReturnBack and ReturnBack, clear those
 * flags so a later Refresh does not force captain mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagCaptainSailorPanel : BasePanel
{
    public AcadeCaptainListItem captainList;
    public ManageSailorsGroup manageSailorsGroup;

    public CaptainOperateItem captainOperateItem;

    public SailorDetailItem sailorDitailItem;
    public GameObject captainObj;
    public GameObject sailorObj;
    public GameObject toggleRus;
    public List<GameObject> hideButtonList;

    /// <summary>
    /// Set in Init, so GetInstance returns null until an instance has run Init.
    /// </summary>
    private static ManagCaptainSailorPanel instance;

    public enum PanelType
    {
        Normal = 1,
        Fire = 2,
    }
    public PanelType pType = PanelType.Normal;

    public static ManagCaptainSailorPanel GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Init is not an iterator itself, so the child Init calls run at once when it is called; only
    /// base.Init's enumerator is handed back.
    /// </summary>
    public override IEnumerator Init()
    {
        instance = this;
        captainList.Init();
        manageSailorsGroup.Init();
        captainOperateItem.Init();

        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        // Either selection flag overrides manageOfficer to Captain, so the sailor view cannot show
        // during a promote-rank or exercise pick.
        if (captainController.isSelectPromoteRankCaptain)
        {
            schoolController.manageOfficer = OfficialPosition.Captain;
            foreach (var item in hideButtonList)
            {
                item.SetActive(false);
            }
        }
        else if (captainController.isSelectCaptainExercose)
        {
            schoolController.manageOfficer = OfficialPosition.Captain;
            foreach (var item in hideButtonList)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in hideButtonList)
            {
                item.SetActive(true);
            }
        }

        // A manageOfficer value other than Captain or Sailor leaves both roots and their lists as
        // they were.
        switch (schoolController.manageOfficer)
        {
            case OfficialPosition.Captain:
                {
                    ShowCaptainObj();

                    captainList.Refresh();
                    // Detail items are refreshed only if already active; ShowDetail and
                    // ShowSailorDetials are what open them.
                    if (captainOperateItem.gameObject.activeSelf)
                    {
                        captainOperateItem.Refresh();
                    }

                    if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian ||
                        AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
                    {
                        toggleRus.SetActive(true);
                    }
                    else
                    {
                        toggleRus.SetActive(false);
                    }
                }
                break;

            case OfficialPosition.Sailor:
                {
                    ShowSailorObj();

                    manageSailorsGroup.Refresh();
                    if (sailorDitailItem.gameObject.activeSelf)
                    {
                        sailorDitailItem.Refresh();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sets curCaptain and the Captain operate type, and activates the item before SetItemValue and
    /// Show so they run on an active object.
    /// </summary>
    public void ShowDetail(Officer captain)
    {
        schoolController.curCaptain = captain;
        captainOperateItem.captainOperateType = CaptainOperateItem.CaptainOperateType.Captain;
        NGUITools.SetActive(captainOperateItem.gameObject, true);
        captainOperateItem.SetItemValue(captain);
        captainOperateItem.Show();
    }

    public void ShowCaptainObj()
    {
        captainObj.SetActive(true);
        sailorObj.SetActive(false);
    }
    public void ShowSailorObj()
    {
        sailorObj.SetActive(true);
        captainObj.SetActive(false);
    }

    /// <summary>
    /// sailorController.currentSelectSailor must already hold the chosen sailor, since it is passed
    /// on after the detail item refreshes.
    /// </summary>
    public void ShowSailorDetials()
    {
        sailorDitailItem.gameObject.SetActive(true);
        sailorDitailItem.Refresh();
        sailorController.ApplyRemoveSailorReward(sailorController.currentSelectSailor);

    }

    public void OnReturnBack()
    {
        captainController.isSelectPromoteRankCaptain = false;
        captainController.isSelectCaptainExercose = false;
        // Pending fires are carried out before ShowPreviousWindow leaves the panel.
        if (captainList.IsNeedFireAll)
        {
            captainList.FireAll();
        }
        PanelManager.GetInstance().ShowPreviousWindow();
    }
    /// <summary>
    /// Stops with a tip when CheckOpenSchool is false. Otherwise sends the recruit-cost, position
    /// and employed-sailor requests, then opens the school panel and has it check captains.
    /// OnRecruitSailor follows the same steps but calls OnCheckSailors.
    /// </summary>
    public void OnRecruitCaptain()
    {
        bool IsOpenSchool = schoolController.CheckOpenSchool();
        if (!IsOpenSchool)
        {
            TipManager.GetInstance().ShowTip(40013); //学院内无空闲位置
            return;
        }

        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();

        PanelManager.GetInstance().ShowPanel(Config.SchoolPanel);
        SchoolPanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        // The as cast gives null when the panel is missing or of another type, which skips the
        // check.
        if (panel != null)
        {
            panel.OnCheckCaptains();
        }
    }

    public void OnRecruitSailor()
    {
        bool IsOpenSchool = schoolController.CheckOpenSchool();
        if (!IsOpenSchool)
        {
            TipManager.GetInstance().ShowTip(40013); //学院内无空闲位置
            return;
        }

        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();

        PanelManager.GetInstance().ShowPanel(Config.SchoolPanel);
        SchoolPanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (panel != null)
        {
            panel.OnCheckSailors();
        }
    }
    /// <summary>
    /// Unlike OnReturnBack, this path only clears the flags and does not fire captains before
    /// base.ReturnBack.
    /// </summary>
    public override void ReturnBack()
    {
        captainController.isSelectPromoteRankCaptain = false;
        captainController.isSelectCaptainExercose = false;

        base.ReturnBack();
    }

    /// <summary>
    /// Each handler property fetches from GameManager on every read; the as cast yields null if the
    /// registered handler is of another type.
    /// </summary>
    private SchoolHandler schoolController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        }
    }
    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }

    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }
}
