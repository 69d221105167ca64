/*
 * Shows the climbing tower ranking. It builds a row for the local player plus one pooled row per
 * entry from the controller's rank list, and rebuilds all of it from scratch on every Refresh. The
 * ally and axis buttons store the chosen tower in the controller and ask it for clear-stage
 * rankings. The back button requests climbing data before switching to the camp panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClimbingRankPanel : BasePanel {

    public UIGrid grid;
    public UIToggle toggleCheckExploit;
    public UIToggle toggleAllyStage;
    public UIToggle toggleAxisStage;
    public ClimbingPlayerRankItem selfRankingItem;
    public GameObject clearStageTipObj;
	private GameObject itemPrefab;


    public override System.Collections.IEnumerator Init()
    {
        // Init has no yield, so this load runs as soon as Init is called, which Refresh relies on
        // when the prefab is still missing.
        itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ClimbingPlayerRankItem) as GameObject;

        return base.Init();
    }

	public override void Refresh()
	{
	    if (itemPrefab == null)
	    {
	        Init();
	    }

		// A checkRanking of 0 hides the clear-stage tip; the ally and axis buttons set it to 1 or
		// 2, which shows it.
		if (climbingController.checkRanking == 0)
		{
			clearStageTipObj.SetActive(false);
		}
		else
		{
			clearStageTipObj.SetActive(true);
		}

		// Old rows are removed first so repeated refreshes do not stack duplicate entries.
		DelAllItem(grid);

        selfRankingItem.SetItemValue(climbingController.selfClimbingInfo);
        
        List<ClimbingPlayerInfo> climbingPlayerInfoList = climbingController.GetClimbingRankPlayerList();
        foreach(ClimbingPlayerInfo climbingPlayerInfo in climbingPlayerInfoList)
        {
            GameObject obj = NGUITools.AddChild(grid.gameObject, itemPrefab);
            obj.GetComponent<ClimbingPlayerRankItem>().SetItemValue(climbingPlayerInfo);
        }

        grid.Reposition();
	}
    
	public void OnAllyStageRanking()
	{
		climbingController.checkRanking = 1;
		climbingController.checkTower = 1;
		climbingController.ApplyClearStageRanking ();
	}

	public void OnAxisStageRanking()
	{
		climbingController.checkRanking = 2;
		climbingController.checkTower = 2;
		climbingController.ApplyClearStageRanking ();
	}

    public void OnReturnBack()
    {
        climbingController.ApplyClimbingData();
        PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel);
    }
    
    /// <summary>
    /// Looked up from the player's handlers on every access; null if that handler is not a
    /// ClimbingController.
    /// </summary>
    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }
}
