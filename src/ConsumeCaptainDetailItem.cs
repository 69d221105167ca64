/*
 * Draws one officer as a grid entry and lets the player mark it as material to be consumed. Which
 * consume list it uses depends on whether the captain promote panel is open. If it is, the
 * controller's consume-captain list is used; otherwise the rank-consume list is used. Refresh
 * reads the selection back from those lists, and OnClick flips it and adds or removes the officer.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConsumeCaptainDetailItem : MonoBehaviour,IItemValue
{
    private Officer captain;

    public UIIcon captainIcon;
    public UIIcon nationIcon;
    public UILabel labLevel;
    public UISprite sprQuality;
    public UISprite sprBorder;
    public GameObject selectObj;
    public List<GameObject> starList;
    public UIIcon captainRankIcon;
    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }

    private bool isSelected;

    /// <summary>
    /// Called by the item pool, it stores the officer and redraws at once.
    /// </summary>
    public void SetItemValue(object item)
    {
        captain = (Officer)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return captain;
    }

    public void Refresh()
    {
        labLevel.text ="LV"+ captain.level;
        captainIcon.SetIcon(captain.officerInfo);
        nationIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(captain.officerInfo));
        sprQuality.spriteName = captain.officerInfo.GetQualitySpriteName();
        sprBorder.spriteName = Config.GetBorderSpriteName(captain.officerInfo.quality);

        // Star i is shown when i is below promotionStarlv. For example, a level of 2 with five
        // stars lights the first two.
        for (int i = 0; i < starList.Count;i++ )
        {
            if(i<captain.promotionStarlv)
            {
                starList[i].SetActive(true);
            }
            else
            {
                starList[i].SetActive(false);
            }
        }

        CaptainPromotePanel captainPanel = PanelManager.GetInstance().GetPanel(Config.CaptainPromotePanel) as CaptainPromotePanel;
        // The promote panel's list is fetched by the officer's infoId and then checked for this
        // exact officer.
        if (captainPanel != null && captainPanel.gameObject.activeSelf)
        {
            if (captainController.GetConsumeCaptainList(captain.infoId).Contains(captain))
            {
                isSelected = true;
                selectObj.SetActive(true);
            }
            else
            {
                isSelected = false;
                selectObj.SetActive(false);
            }
        }

        SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        // This check comes second, so if both panels are active the school result decides. If
        // neither is active, isSelected and the marker are left as they were.
        if (schoolPanel != null && schoolPanel.gameObject.activeSelf)
        {
            if (captainController.GetRankConsumeOfficerList().Contains(captain))
            {
                isSelected = true;
                selectObj.SetActive(true);
            }
            else
            {
                isSelected = false;
                selectObj.SetActive(false);
            }
        }

        // The rank icon is optional on this prefab.
        if(captainRankIcon != null)
        {
            captainRankIcon.SetIcon(Config.CaptainRankPath+captain.captainRankInfo.icon);
        }

    }

    public void OnClick()
    {
        CaptainPromotePanel captainPanel = PanelManager.GetInstance().GetPanel(Config.CaptainPromotePanel) as CaptainPromotePanel;
        // Only the local flag is flipped here, so it must already match the controller list, as
        // Refresh sets it.
        isSelected = !isSelected;
        selectObj.SetActive(isSelected);

        if(isSelected)
        {
            // Any case where the promote panel is missing or hidden goes to the rank-consume list,
            // not only the school panel.
            if (captainPanel == null || !captainPanel.gameObject.activeSelf)
            {
                captainController.AddRankConsumeOfficer(captain);
            }
            else
            {
                captainController.AddConsumeCaptain(captain);
            }
        }
        else
        {
            if (captainPanel == null || !captainPanel.gameObject.activeSelf)
            {
                captainController.RemoveRankConsumeOfficer(captain);
            }
            else
            {
                captainController.RemoveConsumeCaptain(captain);
            }
        }
    }
}
