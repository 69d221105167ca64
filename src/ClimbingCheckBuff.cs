/*
 * Shows the current tower's buff choices and cumulative attribute bonuses, and submits the chosen
 * buff. Refresh rebuilds the grid with one item per controller buff entry, and each item shares
 * this view's tipObj. OnConfirm checks the selected buff against the player's current stars before
 * applying it, then moves on either to the reward object or to the climbing home panel.
 * ResetTipObj puts the shared tip back under this view, hidden, before each rebuild and on
 * confirm.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

public class ClimbingCheckBuff : AbsClimbingView {

	public GameObject climbingRewardObj;

	public GameObject allyObj;
	public GameObject axisObj;
	public GameObject tipObj;

	public UIGrid grid;

	public UILabel labCurrentStage;
	public UILabel labGotStar;
	public UILabel labCurrentStars;
	//福将技能加成
	public UILabel labIncreaseAttack;
	public UILabel labIncreaseHP;
	public UILabel labIncreaseHit;
	public UILabel labIncreaseCritical;
	public UILabel	labIncreaseResCritical;
	public UILabel labRewardStage;
	
	private GameObject itemPrefab;
	
	void Start()
	{
		tipObj.SetActive(false);
	
	}
	
	public override void Init ()
	{
		itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ClimbingBuffItem) as GameObject;
	
	}
	
	public override void Refresh ()
	{
		// Refresh can run before Init has loaded the prefab, so the load is repeated here when the
		// prefab is missing.
		if(itemPrefab == null)
		{
			itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ClimbingBuffItem) as GameObject;
		}
		ResetTipObj();
		BasePanel.DelAllItem(grid);
		
		ClimbingData climbingData = climbingController.GetCurrentClimbingData();
		if(climbingData.clearStageNum < 5) {
			this.labRewardStage.text = Config.ConfigString[792].Replace("{a}", (5 - climbingData.clearStageNum).ToString());
		}
		else
		{
			string _str = climbingData.clearStageNum % 5 == 0 ? "5" : (5 - climbingData.clearStageNum % 5).ToString();
			this.labRewardStage.text = Config.ConfigString[792].Replace("{a}", _str);
		}
		
		// Tower type 1 shows the ally marker; any other value shows axis.
		if(climbingData.climbingTowerType == 1)
		{
			allyObj.SetActive(true);
			axisObj.SetActive(false);
		}
		else
		{
			axisObj.SetActive(true);
			allyObj.SetActive(false);
		}
		
		labCurrentStage.text = Config.ConfigString[793].Replace("{a}", (climbingData.clearStageNum + 1).ToString());
		labGotStar.text = climbingData.gotStar.ToString();
		labCurrentStars.text = climbingData.currentStars.ToString();
		// Bonuses are stored scaled by 100. The first three are divided as floats and truncated,
		// so 1550 shows 15%.
		labIncreaseAttack.text = (int)(climbingData.GetFightPropertyTable().atkPercent/100f) + "%";
		labIncreaseHP.text = (int)(climbingData.GetFightPropertyTable().hpVolumePercent/100f) + "%";
		labIncreaseHit.text = (int)(climbingData.GetFightPropertyTable().hitPercent/100f) + "%";
		labIncreaseCritical.text = climbingData.GetFightPropertyTable().critPercent/100 + "%";
		labIncreaseResCritical.text = climbingData.GetFightPropertyTable().resistCritPercent/100 + "%";
		
		List<ClimbingBuffInfo> list = climbingController.GetClimbingBuffInfoList();
		
		for(int i = 0;i < list.Count;i++)
		{
			GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
			// Writes a 1-based display index onto the controller's own buff entries, changing that
			// list in place on every refresh.
			list[i].index = i+1;
			item.GetComponent<ClimbingBuffItem>().SetTipObj(tipObj);
			item.GetComponent<ClimbingBuffItem>().SetItemValue(list[i]);
		}
		grid.Reposition();
	}
	
	//确认提交攻防福将
	public void OnConfirm() {
		//祈福数据为空
		if(climbingController.checkClimbingBuffInfo == null || climbingController.GetCurrentClimbingData() == null){
			TipManager.GetInstance().ShowTip(32005);
			return;
		}
		//筹码不足
		if(climbingController.checkClimbingBuffInfo.costStar > climbingController.GetCurrentClimbingData().currentStars){
			TipManager.GetInstance().ShowTip(32006);
			return;
		}

		// The view hides itself before the buff request goes out. The balance-reward flag then
		// decides whether the reward object opens or the next fight's data is requested and the
		// home panel is shown.
		ResetTipObj();
		this.gameObject.SetActive(false);
		climbingController.ApplyCheckBuffItem();

		if(climbingController.isBalanceReward)
		{
			climbingRewardObj.SetActive(true);
		}
		else{

			climbingController.ApplyClimbingEnemy();
			climbingController.ApplySelfClimbingShip();
			PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel, false, false);

		}
	}

	public void ResetTipObj()
	{
		// Reparents the tip under this view and zeroes only its local x, leaving y and z as they
		// were.
		tipObj.transform.parent = this.transform;
		Vector3 locPos = tipObj.transform.localPosition;
		locPos.x = 0;//获取tipObj的position.x归0
		tipObj.transform.localPosition = locPos;
		
		tipObj.SetActive(false);
	}
}
