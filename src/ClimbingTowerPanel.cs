/*
 * Hosts the climbing tower's sub-views and picks which one is visible. Refresh gives the buff view
 * priority, then the balance-reward view, and otherwise hides both. If no sub-view is active, it
 * hands off to the climbing home panel, and only active sub-views are then refreshed. The
 * navigation methods hide every sub-view and request fresh controller data before switching
 * panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClimbingTowerPanel : BasePanel 
{
    public List<GameObject> climbingTowerViewObj;
    public GameObject climbingBuffObj;
    public GameObject climbingRewardObj;
    

    /// <summary>
    /// Being an iterator, this runs only when the enumerator is iterated. Each sub-view's Init runs
    /// before they are all hidden and the first is shown, so the list needs at least one entry.
    /// </summary>
    public override IEnumerator Init()
    {
        for (int i = 0; i < climbingTowerViewObj.Count; i++)
        {
            climbingTowerViewObj[i].GetComponent<AbsClimbingView>().Init();
        }
        
        for (int i = 0; i < climbingTowerViewObj.Count; i++)
        {
            NGUITools.SetActive(climbingTowerViewObj[i], false);
        }
        
        NGUITools.SetActive(climbingTowerViewObj[0], true);

        yield break;
    }

	public override System.Collections.IEnumerator Show ()
	{
		// The player title bar is hidden while this panel is shown.
		PlayerTitle.GetInstance ().HidePlayerTitle ();
		return base.Show ();
	}

    public override void Refresh()
    {
        base.Refresh();

        // The buff takes priority over the balance reward when both flags are set; in either case
        // every tower sub-view is hidden.
        if (climbingController.isRewardBuff)
        {
            for (int i = 0; i < climbingTowerViewObj.Count; i++)
            {
                climbingTowerViewObj[i].SetActive(false);
            }
            
            climbingBuffObj.SetActive(true);
        }
        else if (climbingController.isBalanceReward)
        {
            for (int i = 0; i < climbingTowerViewObj.Count; i++)
            {
                climbingTowerViewObj[i].SetActive(false);
            }
            
            climbingRewardObj.SetActive(true);
        }
        else
        {
            climbingBuffObj.SetActive(false);
            climbingRewardObj.SetActive(false);

            // flag stays true only when every sub-view is inactive, and then the home panel takes
            // over.
            bool flag = true;
            
            for (int i = 0; i < climbingTowerViewObj.Count; i++)
            {
                if (climbingTowerViewObj[i].activeSelf)
                {
                    flag = false;
                    break;
                }
            }

            if (flag)
            {
                for (int i = 0; i < climbingTowerViewObj.Count; i++)
                {
                    climbingTowerViewObj[i].SetActive(false);
                }

                PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel);
            }
        }

        // Refreshed after the visibility choice, so only the views left active update.
        for (int i = 0; i < climbingTowerViewObj.Count; i++)
        {
            if (climbingTowerViewObj[i].activeSelf)
            {
                climbingTowerViewObj[i].GetComponent<AbsClimbingView>().Refresh();
            }
        }
    }

    public void OnShowClimbingHome()
    {
        PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel);
    }

    public ClimbingHomePanel GetClimbingHomeView()
    {
        ClimbingHomePanel view = PanelManager.GetInstance().GetPanel(Config.ClimbingHomePanel) as ClimbingHomePanel;
        return view;
    }

    public void ShowClimbingHome()
    {
        for (int i = 0; i < climbingTowerViewObj.Count; i++)
        {
            climbingTowerViewObj[i].SetActive(false);
        }

        // Enemy and team data are requested before the home panel opens, the same pair
        // ClimbingReward.OnClaim requests.
        climbingController.ApplyClimbingEnemy();
        climbingController.ApplySelfClimbingShip();
        PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel);
    }

    public void ShowClimbingCamp()
    {
        for (int i = 0; i < climbingTowerViewObj.Count; i++)
        {
            climbingTowerViewObj[i].SetActive(false);
        }
        
        climbingController.ApplyClimbingData();
        PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel);
    }
    
    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }
}
