/*
 * Displays the result of a climbing run: tower side, next stage, star totals, stages left to the
 * next reward, and one pooled item per reward from the controller. Claiming clears the
 * controller's balance-reward flag, hides this view, requests fresh enemy and team data and opens
 * the climbing home panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClimbingReward : AbsClimbingView 
{
    public GameObject allyObj;
    public GameObject axisObj;
	public UIGrid grid;
	public UILabel labCurrentStage;
	public UILabel labGotStar;
    public UILabel currentStars;
	public UILabel labReward;
	private GameObject itemPrefab;

	public override void Init()
    {
		itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ClimbingRewardItem) as GameObject;
	}
	public override void Refresh()
    {
		if (itemPrefab == null)
        {
		    // Loaded here as well, so Refresh works even if Init was never called.
		    itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ClimbingRewardItem) as GameObject;
		}
	    
	    BasePanel.DelAllItem (grid);

	    var climbingData = climbingController.GetCurrentClimbingData();
		// Tower type 1 shows the ally marker; any other value shows the axis one.
		if (climbingData.climbingTowerType == 1)
        {
			allyObj.gameObject.SetActive (true);
			axisObj.gameObject.SetActive (false);
		}
        else
        {
			allyObj.gameObject.SetActive (false);
			axisObj.gameObject.SetActive (true);
		}
	    
        // The stage shown is the one after the last cleared, capped at 80: 78 cleared shows 79,
        // while 79 or 80 cleared both show 80.
        var clearStageNum = climbingData.clearStageNum + 1;
	    if (clearStageNum > 80)
	    {
	        clearStageNum = 80;
	    }
        labCurrentStage.text = Config.ConfigString[793].Replace("{a}", clearStageNum.ToString());

	    labGotStar.text = climbingData.gotStar.ToString();
	    currentStars.text = climbingData.currentStars.ToString();

        // Stages to the next reward are counted in blocks of 5: 3 cleared gives 2, 7 cleared gives
        // 5 - 2 = 3, and 10 cleared gives 5 rather than 0.
        if (climbingData.clearStageNum < 5)
        {
            labReward.text = Config.ConfigString[792].Replace("{a}", (5 - climbingData.clearStageNum).ToString());
        }
        else
        {
			string str = ((climbingData.clearStageNum) % 5 == 0) ? "5" : (5 - ((climbingData.clearStageNum) % 5)).ToString();
			
			labReward.text = Config.ConfigString[792].Replace("{a}", str);
        }
        
		List<RewardData> rewards = climbingController.GetClimbingRewardList ();
         
		for (int i = 0; i < rewards.Count; i++)
        {
			GameObject obj = NGUITools.AddChild(grid.gameObject, itemPrefab);
			obj.GetComponent<ClimbingRewardItem>().SetItemValue(rewards[i]);
		}
		
		grid.Reposition ();
    }

    public void OnClaim()
    {
        // Cleared before hiding, so ClimbingTowerPanel.Refresh no longer picks the reward view.
        climbingController.isBalanceReward = false;
		gameObject.SetActive (false);
		climbingController.ApplyClimbingEnemy();
        climbingController.ApplySelfClimbingShip();
        PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel);
    }
}
