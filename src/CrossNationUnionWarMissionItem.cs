/*
 * Fills one row of the mission list: the mission title, a progress/target count, the mission icon
 * and a pooled list of reward icons. The progress is colored green with the claim button shown
 * when the mission can be claimed, and red with the button hidden otherwise. Claiming sends the
 * mission id through CrossNationUnionWarAction, and the controller's callback then removes the
 * mission.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossNationUnionWarMissionItem : MonoBehaviour,IItemValue {

	public UILabel labTitle;
	public UILabel labComplete;
    public UIIcon missionIcon;
	public GameObject claimButton;
	public UIGrid grid;
	private CrossNationUnionWarMission mission;

	private UIItemListPool itemListPool = new UIItemListPool ();

	public void SetItemValue(object item) {
		// The reward pool is re-initialised on every assignment, before Refresh fills it.
		itemListPool.Init (Config.CurrencyOrItem, 1,grid.gameObject);
		mission = (CrossNationUnionWarMission)item;
		Refresh ();
	}

	/// <summary>
	/// 获取数据
	/// </summary>
	/// <returns>The item value.</returns>
	public object GetItemValue(){
		return mission;
	}

	public void Refresh(){
		labTitle.text = mission.missionInfo.name;

		string colorStr = string.Empty;
		if(mission.IsClaimEnabled){
			colorStr = "[00ff00]";
			claimButton.SetActive (true);
		}else{
			colorStr = "[ff0000]";
			claimButton.SetActive (false);
		}
		labComplete.text =colorStr+ mission.progressNum+"/"+mission.missionInfo.completeValue;
        missionIcon.SetIcon(mission.missionInfo);
        // Currency rewards are listed first, then item rewards, and each one is passed to its cell
        // through "SetItem".
        List<object> tmpList = new List<object>();
        List<Currency> tmpCurrencyList = mission.missionInfo.awardCurrencyList;
		List<BackpackData> tmpItemList = mission.missionInfo.awardItemList;
		for(int i = 0; i< tmpCurrencyList.Count; i++){
			tmpList.Add(tmpCurrencyList[i]);
		}
		for(int i = 0; i< tmpItemList.Count; i++){
			tmpList.Add(tmpItemList[i]);
		}
		itemListPool.Refresh (tmpList, "SetItem", string.Empty);
	}

	public void OnClaim(){
        CrossNationUnionWarAction.GetInstance ().ApplyClaimMissionReward (mission.infoId);
	}
}
