/*
 * Shows one slot of captains consumed by a promotion: a filled slot with level, icons, stars and
 * rank, or an empty placeholder when the value is null. Tapping the slot asks an open
 * CaptainPromotePanel to show its add-captain tip.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrometConsumeCaptainItem : MonoBehaviour, IItemValue
{
    public GameObject captainObj;
    public GameObject emptyObj;
    public UILabel labLevel;
    public UIIcon nationIcon;
    public UIIcon captainIcon;
    public List<GameObject> stars;
    public UIIcon captainRankIcon;

    private Officer captain;

    /// <summary>
    /// Casts the value to Officer and redraws at once; null shows the empty state.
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

    void Refresh()
    {
        if (captain != null)
        {
            captainObj.SetActive(true);
            emptyObj.SetActive(false);
            labLevel.text ="Lv"+ captain.level;
            captainIcon.SetIcon(captain.officerInfo);
            nationIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(captain.officerInfo));
            for (int i = 0; i < stars.Count; i++)
            {
                if (i < captain.promotionStarlv)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }            
            // The rank icon is optional and is hidden in the empty state.
            if (captainRankIcon != null)
            {
                captainRankIcon.gameObject.SetActive(true);
                captainRankIcon.SetIcon(Config.CaptainRankPath + captain.captainRankInfo.icon);
            }
        }
        else
        {
            if (captainRankIcon != null)
            {
                captainRankIcon.gameObject.SetActive(false);
            }
            captainObj.SetActive(false);
            emptyObj.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing when the promote panel is not open.
    /// </summary>
    public void OnShowAddCaptainTip()
    {
        var panel = PanelManager.GetInstance().GetPanel(Config.CaptainPromotePanel) as CaptainPromotePanel;
        if (panel != null)
        {
            panel.ShowAddCaptainTip();
        }
    }
}
