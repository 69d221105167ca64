/*
 * Lists share missions from the controller. Init prepares a pool of 5 items under the grid.
 * Refresh shows getDiaNums and "done/total" progress, toggles the claim and claimed buttons, and
 * fills the pool. OnEnable refreshes each time the panel becomes active. getReward checks the
 * counts cached by the last Refresh before requesting the reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShareMissionPanel : BasePanel {

	public UIGrid itemGrid;
	private UIItemListPool sharemissionlistPool = new UIItemListPool();
	public UILabel diaCount;
	public UILabel curNums;
	public GameObject bt_Get;
	public GameObject bt_isGet;

	private int curusedNums;
	private int shareAllNums;

	private ShareMissionController sharemissioncontroller{
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission) as ShareMissionController;}
	}

	void Start () {
	
	}

	public override IEnumerator Init ()
	{		
		sharemissionlistPool.Init (Config.ShareMissionItem, 5, itemGrid.gameObject);
		itemGrid.Reposition();
		return base.Init ();
	}
	
	public override IEnumerator Show ()
	{
		return base.Show ();
	}

	
	public override void Refresh ()
	{
		diaCount.text = sharemissioncontroller.getDiaNums.ToString();
		curNums.text = sharemissioncontroller.CurNums.ToString() + "/" + sharemissioncontroller.GetShareMissionList().Count.ToString();
		
		List<ShareMissionData> curdata = sharemissioncontroller.GetShareMissionList();
		curusedNums = sharemissioncontroller.CurNums;
		shareAllNums = sharemissioncontroller.GetShareMissionList().Count;
		// getStatue 0 shows the claim button; any other value shows the claimed button.
		if(sharemissioncontroller.getStatue == 0){
			bt_Get.SetActive(true);
			bt_isGet.SetActive(false);
		}else{
			bt_isGet.SetActive(true);
			bt_Get.SetActive(false);
		}
		
		
		sharemissionlistPool.Refresh(curdata, "SetItemValue", string.Empty);
		itemGrid.Reposition();
		
		
		base.Refresh ();
	}

	public void OnEnable(){
		Refresh();
	}

	public void getReward()
	{
		// Uses the counts from the last Refresh. 2 done out of 3 shows the tip and sends nothing;
		// an empty list gives 0 < 0, which is false, so the request is sent.
		if(curusedNums<shareAllNums)
		{
			TipManager.GetInstance().ShowFloatTip(Config.ConfigString[3540]);
			return;
		}

		// 请求获取奖励
		ShareMissionAction.GetInstance.GetShareMissionReward();
	}
	
	public void OnClose(){
		PanelManager.GetInstance().ShowPreviousWindow();
		MusicManager.instance.Play(AudioConfig.UI_Return_BT, null);
	}
}
