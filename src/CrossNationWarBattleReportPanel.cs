/*
 * Shows the result of a union war battle: a win shows the plundered union oil, and a loss shows
 * the lose view. Its buttons leave the battle scene through the BattleController, either straight
 * back or on to an upgrade screen. The IsInit and IsEnd flags let a button act only after Refresh
 * has drawn the result, and only once per showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Data;

	public class CrossNationWarBattleReportPanel: BasePanel {
		#region 组件变量声明

		public UILabel labOil;

		public  GameObject winObj;
		public GameObject loseObj;
		/// <summary>
		/// IsEnd is reset in Init, and IsInit is set at the end of Refresh; every exit button
		/// requires IsInit true and IsEnd false.
		/// </summary>
		private bool IsEnd=false;
		private bool IsInit=false;
        #endregion
        private CrossNationUnionWarController crossNationUnionWarController {
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
	}
	private BattleController battleController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
	}
	private ShipHouseController shipHouseController {
        get { return (ShipHouseController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse)); }
	}

	public override IEnumerator Init () {
        IsEnd =false;
		return base.Init ();
	}
	public override IEnumerator Show () {
		return base.Show ();
	}
	
	public override void Refresh () {
		base.Refresh ();
		// Only the win view shows the controller's plunderUnionOil.
		if(crossNationUnionWarController.isPlayerWin){
			loseObj.SetActive (false);
			winObj.SetActive (true);
			labOil.text = crossNationUnionWarController.plunderUnionOil.ToString ();
		}else{
			loseObj.SetActive (true);
			winObj.SetActive (false);
		}
		IsInit=true;
	}

	public void OnChangeScene() {
        // The first click after Refresh changes the scene; any later click does nothing.
        if (IsEnd == false &&IsInit == true) {
			IsEnd = true;
			battleController.ChangeScene ();
		}
	}

	public void BuyShip(){
        ShipBluePrintsController oSCon = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints)as ShipBluePrintsController;
		// The tip is shown even before the panel is initialised, because the flag check sits
		// inside the unlock check.
		if (oSCon.Check ()) {//有解锁的
			if (IsEnd == false &&IsInit == true) {
				IsEnd = true;
				GameManager.GetInstance ().StartCoroutine (battleController.ChangeSceneS (EndPanel.BluePrints));
			}
		}else{//没有解锁的提示
			TipManager.GetInstance ().ShowTip (50001);
		}
	}

	//点击跳转能升级的升级技能
    public void LvUpSkill() {
		Officer o = shipHouseController.CheckCaptainSkill ();
		if (o != null) {
			if (IsEnd == false &&IsInit == true) {
				IsEnd = true;
				GameManager.GetInstance ().StartCoroutine (battleController.ChangeSceneS (EndPanel.CaptainSkill));
			}
		} else {//提示
			TipManager.GetInstance ().ShowTip (50004);
		}
	}


    public void SailorLvUp() {
		// Here the flag check comes first, so nothing happens, not even a tip, before Refresh.
		if (IsEnd == false &&IsInit == true) {
            SailorController oCon = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor)as SailorController;
			if (shipHouseController.CheckSailorOpen()) {//有可学习的水手
				IsEnd = true;
				GameManager.GetInstance ().StartCoroutine (battleController.ChangeSceneS (EndPanel.SailorLvUp));
			} else {//提示 水手学习未开启
                // The tip joins two config strings around the captain level needed by SailorPool's
                // open info 1.
                string str = Config.ConfigString[200] + SailorPool.GetOpenInfo(1).needCaptainLv.ToString() + Config.ConfigString[202];
				TipManager.GetInstance ().ShowFloatTip (str);
			}
		}
	}

	public void LvUpUint(){
		if (shipHouseController.CheckUnit () != null) {
			if (IsEnd == false &&IsInit == true) {
				IsEnd = true;
				GameManager.GetInstance ().StartCoroutine (battleController.ChangeSceneS (EndPanel.ShipHouseRift));
			}
		} else {
			TipManager.GetInstance ().ShowTip (50002);
		}
	}

	public void HireCaptain(){
		if (IsEnd == false &&IsInit == true) {
			IsEnd = true;
			GameManager.GetInstance ().StartCoroutine (battleController.ChangeSceneS (EndPanel.CaptainSchool));
		}
	}

	public void Science(){
		if (IsEnd == false &&IsInit == true) {
			// IsEnd is set only when the player's level meets the required level; otherwise the
			// notice is shown and the button stays usable.
			ConstructionOpenInfo oInfo = ConstructionPool.GetOpenInfo (17);
            if (GameManager.GetInstance().GetPlayer().level >= oInfo.lv) {
				GameManager.GetInstance ().StartCoroutine (battleController.ChangeSceneS (EndPanel.Institute));
				IsEnd = true;
			} else {
				TipManager.GetInstance().ShowFloatTip (oInfo.notice);
			}
		}
	}
}
