/*
 * Main screen of the cross-nation union war. It shows union oil, base and bonus output, store
 * state, up to one item per island group, a mission red point, the last world chat line and the
 * avoid-war (protection) options. Show requests mission and war data, and Refresh redraws
 * everything from the controller's fields. Update counts down the protection time after a Refresh.
 * Buying protection is a small state machine: CheckAvoidIndex selects an option, OnAvoidWar or
 * ApplyAvoidWar opens the cost prompt, and OnConfrimAvoidWar sends the chosen index.
 */
using Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class CrossNationUnionWarPanel: BasePanel {

	public UILabel labOil;
	public UILabel labBaseOutput;
	public UILabel labAddOutput;
	public UILabel labTime;
	public UILabel labTimeTip;
	public List<CrossNationIslandItem> crossNationIslandItemList;
    public GameObject missionRedPoint;
    public UILabel labMessage;

    public GameObject protectTimeObj;
    public GameObject noProtectObj;
	public UILabel labProtectTime;
    public GameObject protectDetailObj;
	public List<AvoidWarItem>avoidWarItemList;
	public GameObject checkSignObj;
    public GameObject avoidTips;
    public GameObject avoidBuyObj;
	public UILabel labAvoidBuyCost;
	private bool isInited = false;
	private int avoidIndex = 0;
    private CrossNationUnionWarController crossNationUnionWarController {
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
	}
	private ShopNewController shopNewController{
        get { return (ShopNewController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew)); }
	}

    /// <summary>
    /// Runs only after Refresh has set isInited. Once the protection timer reaches zero it shows
    /// the no-protection state and stops until the next Refresh.
    /// </summary>
    void Update() {
		if(isInited){
			if (crossNationUnionWarController.protectTime.currentTimeByDouble - 0 > 0) {
				labTime.text = TimeManager.TimeToString((int)crossNationUnionWarController.protectTime.currentTimeByDouble);
			} else {
				isInited = false;
				protectTimeObj.SetActive (false);
				noProtectObj.SetActive (true);
			}
		}
	}

	public override IEnumerator Init () {
		return base.Init ();
	}

    /// <summary>
    /// Both requests go out before the base Show runs; the fields they fill are only drawn by a
    /// later Refresh.
    /// </summary>
    public override IEnumerator Show () {
		CrossNationUnionWarAction.GetInstance ().ApplyCrossNationMission ();
		CrossNationUnionWarAction.GetInstance ().ApplyCrossNationUnionWarData ();
		PlayerTitle.GetInstance().HidePlayerTitle();
		return base.Show ();
	}

	public override void Refresh () {
       
		base.Refresh ();

		if (crossNationUnionWarController.protectTime.currentTimeByDouble - 0 > 0) {
			protectTimeObj.SetActive (true);
			noProtectObj.SetActive (false);
		} else {
			protectTimeObj.SetActive (false);
			noProtectObj.SetActive (true);
		}

        labOil.text = GameManager.GetInstance().GetPlayer().unionOil.ToString ();
		// The config strings carry an {A} placeholder that is replaced with the output value.
		labBaseOutput.text = Config.ConfigString[3644].Replace("{A}",crossNationUnionWarController.oilOutput.ToString());
		labAddOutput.text = Config.ConfigString[3664].Replace("{A}",crossNationUnionWarController.oilPlusOutput.ToString());
		Debug.LogError ("labBaseOutput.text"+labBaseOutput.text+"----labAddOutput.text"+labAddOutput.text);
		if (crossNationUnionWarController.IsStoreOpen == true) {
			labTimeTip.text = Config.ConfigString [3645];
		} else {
			labTimeTip.text = Config.ConfigString [3628];
		}
        List<CrossNationUnionIslands> tmpList = crossNationUnionWarController.crossNationUnionIslandsList;
		// Island items beyond the data count are hidden. For example, with 4 items and 2 entries,
		// items 2 and 3 are switched off.
		for (int i = 0; i < crossNationIslandItemList.Count; i++) {
			if (i < tmpList.Count) {
				crossNationIslandItemList[i].gameObject.SetActive (true);
				crossNationIslandItemList [i].SetItemValue (tmpList [i]);
			} else {
				crossNationIslandItemList[i].gameObject.SetActive (false);
			}
		}
        if (crossNationUnionWarController.IsCanClaimMissionReward()) {
			missionRedPoint.SetActive(true);
		} else {
			missionRedPoint.SetActive(false);
		}
		// Only the most recent world chat message is shown, built into channel + name + text.
		ChatMsgInfo msgInfo = ChatPool.lastChatMsgInfo;
		if (msgInfo!=null) {
			ChatLineItem.ChatLineItemInfo info = ChatLineItem.InitWorldItem (msgInfo);
			AddNewMsg (info.channel + info.name + info.text);
		}

		//刷新规避
		List<AvoidWarData> tmpAvoidWarList = crossNationUnionWarController.GetAvoidWarDataList ();
		// Each data entry is written into the item at the same index, so avoidWarItemList needs at
		// least as many entries as the data list.
		for(int a=0;a<tmpAvoidWarList.Count;a++){
			avoidWarItemList [a].SetItemValue (tmpAvoidWarList [a]);
		}

		// Turns on the countdown in Update.
		isInited = true;
    }
   
    public void OnMission() {
        CrossNationUnionWarAction.GetInstance ().ApplyCrossNationMission ();
		PanelManager.GetInstance().ShowPanel(Config.CrossNationUnionWarMissionPanel, true, false);
	}

	public void OnRank(){
		PanelManager.GetInstance().ShowPanel(Config.CrossNationUnionWarRankPanel, true, false);
	}

	public void OnHelp() {
		TipManager.GetInstance ().ShowHelpTip (GameHelpType.CrossNationUnionWar);
	}

	/// <summary>
	/// The shop type is set before the store request and before the panel opens; when the store is
	/// closed only a tip is shown.
	/// </summary>
	public void OnShop(){
	  if(crossNationUnionWarController.IsStoreOpen == true){
          shopNewController.curShopType = ShopType.CrossNationUnionWar;
          CrossNationUnionWarAction.GetInstance().ApplyCrossNationStore();
            PanelManager.GetInstance().ShowPanel(Config.ShopNewPanel, true, false);
		}else{
			TipManager.GetInstance ().ShowTip (65046);
		}
	}

	public void OnReturnBack() {
		PanelManager.GetInstance().ShowPreviousWindow();
	}

	public void OnChat(){
		PanelManager.GetInstance ().ShowPanel (Config.ChatPanel, false, false);
	}

	/// <summary>
	/// 添加新消息
	/// </summary>
	/// <param name="msg">Message.</param>
	public void AddNewMsg(string msg) {
		labMessage.text = msg;
	}

    //显示规避战斗状态
    public void OnShowProtectDetail() {
		protectDetailObj.SetActive (true);
	}

    //隐藏规避战斗状态
    public void OnHideProtectDetail() {
		protectDetailObj.SetActive (false);
		Refresh ();
	}

    //规避战斗
    public void OnAvoidWar() {
		// While protection is still running, the player is first warned through avoidTips;
		// ApplyAvoidWar then continues to the cost prompt.
		if (crossNationUnionWarController.protectTime.currentTimeByDouble - 0 > 0) {
			avoidTips.SetActive (true);
		} else {
			// avoidIndex 0 means no option has been chosen yet.
			if (avoidIndex == 0) {
				TipManager.GetInstance ().ShowTip (5106);
			} else {
				ShowAvoidBuyTip ();
			}
		}
	}

	/// <summary>
	/// 申请规避
	/// </summary>
	public void ApplyAvoidWar(){
		avoidTips.SetActive (false);
		ShowAvoidBuyTip ();
	}

    /// <summary>
    /// 显示购买规避消息
    /// </summary>
    private void ShowAvoidBuyTip() {
		// Options are numbered from 1, so the cost comes from entry avoidIndex - 1. For example,
		// avoidIndex 2 reads tmpList[1].costDiamond, and 0 gives -1, which shows the tip instead.
		List<AvoidWarData> tmpList = crossNationUnionWarController.GetAvoidWarDataList ();
		int index = avoidIndex - 1;
		if (index < 0) {
			TipManager.GetInstance ().ShowTip (5106);	
			return;
		}
		int costDiamond = tmpList [index].costDiamond;
		labAvoidBuyCost.text =costDiamond.ToString();
		avoidBuyObj.SetActive (true);
	}

    //确认购买规避
    public void OnConfrimAvoidWar() {
		// Both popups close, and the 1-based index is sent as a byte.
		avoidBuyObj.SetActive (false);
		protectDetailObj.SetActive (false);
		CrossNationUnionWarAction.GetInstance ().ApplyAvoidWar ((byte)avoidIndex);
	}

    //取消购买规避
    public void OnCloseConfrimAvoidWar() {
		avoidBuyObj.SetActive (false);
	}

    //取消规避战斗提示
    public void OnCloseAvoidTip() {
		avoidTips.SetActive (false);
	}

    //点击规避时间
    public void CheckAvoidIndex(int index,GameObject obj) {
		// Stores the chosen option and moves the check mark under the clicked object, resetting
		// its local position and scale so it sits on that object.
		checkSignObj.SetActive (true);
		avoidIndex = index;
		checkSignObj.transform.parent = obj.transform;
		checkSignObj.transform.localPosition = Vector3.zero;
		checkSignObj.transform.localScale = Vector3.one;
	}
}
