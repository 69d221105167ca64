/*
 * Panel showing one sailor: either a recruit preview set through SetRecruitDetial, or the sailor
 * controller's selection, where positionDetail chooses between selectPositionSailor and
 * currentSelectSailor. Refresh fills the name, icon, level and three stats that differ for gunners
 * and seamen. It shows the upgrade and delete buttons only for owned sailors and records the shown
 * sailor as selectRemoveSailor. The button handlers open the upgrade or remove sub-panels, or send
 * a removal through the controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class SailorDetailItem : MonoBehaviour {
	public UILabel labName;
	public UISprite sprQuality;
	public GameObject gunnerProperty;
	public GameObject seamanProperty;
	public UILabel labAtkAndHp;
	public UILabel labCrit;
	public UILabel labDogeAndHit;
	public UITexture icon;
	public UILabel labLv;
	public GameObject upgradeObj;
	public GameObject removeObj;
	public UISprite  spriteType;
	public GameObject btnXieRen;
	public GameObject inPositionObj;
	public GameObject noSailorObj;
	public UISprite sprBorder;
	public GameObject buttonUpgrade;
	public GameObject buttonDelete;
	public UILabel labReturnGold;
	public UILabel labReturnSoul;
	/// <summary>
	/// True follows selectPositionSailor; false follows currentSelectSailor.
	/// </summary>
	public bool positionDetail;
	public GameObject soulObj;

	//显示招募时的详细信息
	private SailorData recruitDetial;
	/// <summary>
	/// Set by SetRecruitDetial and cleared by OnClose; while it is true, Refresh ignores the
	/// controller's selection.
	/// </summary>
	private bool isRecruitDetail = false;

	public bool IsRecruitDetail{
		get{
			return isRecruitDetail;
		}
		set{
			isRecruitDetail = value;
		}
	}

	public void Refresh(){
		SailorData currentSelect = new SailorData();
		if(isRecruitDetail){
			if(recruitDetial != null && recruitDetial.sailorInfo != null){
				currentSelect = recruitDetial;
				labName.text = recruitDetial.sailorInfo.name;
				sprQuality.spriteName = recruitDetial.sailorInfo.GetQualitySpriteName();
				icon.mainTexture = Resources.Load(Config.SailorsIconPath + recruitDetial.sailorInfo.icon) as Texture;
				// A recruit preview always shows level 1 and leaves the upgrade panel's active
				// state untouched.
				labLv.text = "Lv" + 1;
				if(recruitDetial.sailorInfo.hugeTypeId == (byte)SailorType.GUNNER){
					gunnerProperty.SetActive(true);
					seamanProperty.SetActive(false);
					labAtkAndHp.text = recruitDetial.sailorInfo.atk.ToString();
					labCrit.text = recruitDetial.sailorInfo.crit.ToString();
					labDogeAndHit.text = recruitDetial.sailorInfo.hit.ToString();
				}else if(recruitDetial.sailorInfo.hugeTypeId == (byte)SailorType.SEAMAN){	
					seamanProperty.SetActive(true);
					gunnerProperty.SetActive(false);
					labAtkAndHp.text = recruitDetial.sailorInfo.hpVolume.ToString();
					labCrit.text = recruitDetial.sailorInfo.resistCrit.ToString();
					labDogeAndHit.text = recruitDetial.sailorInfo.dodge.ToString();
				}
				spriteType.spriteName = recruitDetial.sailorInfo.GetTinyTypeSpriteName();
				spriteType.MakePixelPerfect();
				sprBorder.spriteName = Config.GetBorderSpriteName(recruitDetial.sailorInfo.quality, false);
				// Optional references, so each is checked before use.
				if(buttonUpgrade){
					buttonUpgrade.SetActive(false);
				}
				if(buttonDelete){
					buttonDelete.SetActive(false);
				}
			}
		}else{
			SailorData curSailorData = new SailorData();
			if(positionDetail){
				curSailorData = sailorController.selectPositionSailor;
			}else{
				curSailorData = sailorController.currentSelectSailor;
			}
			//检测是否为自己的水手，非自己水手隐藏升级按钮和删除按钮
			 if(sailorController.IsSelfSailor(curSailorData)){
				if(buttonUpgrade){
					buttonUpgrade.SetActive(true);
				}
				if(buttonDelete){
					buttonDelete.SetActive(true);
				}
			}else{
				if(buttonUpgrade){
					buttonUpgrade.SetActive(false);
				}
				if(buttonDelete){
					buttonDelete.SetActive(false);
				}
			}

			currentSelect = curSailorData;
			if(curSailorData != null && curSailorData.sailorInfo != null){
				if(noSailorObj && inPositionObj){
					noSailorObj.SetActive(false);
					inPositionObj.SetActive(true);
				}
				labName.text = curSailorData.sailorInfo.name;
				sprQuality.spriteName = curSailorData.sailorInfo.GetQualitySpriteName();
				icon.mainTexture = Resources.Load(Config.SailorsIconPath + curSailorData.sailorInfo.icon) as Texture;
				labLv.text = "LV" + curSailorData.currentLv.ToString();
				// Gunners show attack, crit and hit; seamen reuse the same labels for HP, crit
				// resist and dodge.
				if(curSailorData.sailorInfo.hugeTypeId == (byte)SailorType.GUNNER){
					gunnerProperty.SetActive(true);
					seamanProperty.SetActive(false);
					labAtkAndHp.text = curSailorData.sailorInfo.atk.ToString();
					labCrit.text = curSailorData.sailorInfo.crit.ToString();
					labDogeAndHit.text = curSailorData.sailorInfo.hit.ToString();
				}else if(curSailorData.sailorInfo.hugeTypeId == (byte)SailorType.SEAMAN){	
					seamanProperty.SetActive(true);
					gunnerProperty.SetActive(false);
					labAtkAndHp.text = curSailorData.sailorInfo.hpVolume.ToString();
					labCrit.text = curSailorData.sailorInfo.resistCrit.ToString();
					labDogeAndHit.text = curSailorData.sailorInfo.dodge.ToString();
				}
				spriteType.spriteName = curSailorData.sailorInfo.GetTinyTypeSpriteName();
				spriteType.MakePixelPerfect();
				sprBorder.spriteName = Config.GetBorderSpriteName(curSailorData.sailorInfo.quality, false);
				upgradeObj.SetActive(true);
				if(btnXieRen){
					btnXieRen.SetActive(true);
				}
			}else{
				// Empty slot: the placeholder is shown, labels are blanked and stats are set to 0.
				if(noSailorObj && inPositionObj){
					noSailorObj.SetActive(true);
					inPositionObj.SetActive(false);
				}
				labName.text = string.Empty;
				sprQuality.spriteName = string.Empty;
				icon.mainTexture = null;
				labAtkAndHp.text = "0";
				labCrit.text = "0";
				labDogeAndHit.text = "0";
				upgradeObj.SetActive(false);
				if(btnXieRen){
					btnXieRen.SetActive(false);
				}
				spriteType.spriteName = string.Empty;
				sprBorder.spriteName = string.Empty;
			}
		}
		// Runs in both modes when the shown sailor has info. selectRemoveSailor ends up as the
		// last sailor refreshed, which OnDeleteSailor uses later.
		if(currentSelect != null && currentSelect.sailorInfo != null){
			if(upgradeObj.activeSelf){
				upgradeObj.GetComponent<SailorUpgradeLvItem>().SetItemValue(currentSelect);
			}
			if(labReturnGold){
				// The gold figure comes from the controller's last reward reply, not from this
				// sailor.
				labReturnGold.text = GameManager.GetInstance().GetPlayer().ToChineseK(sailorController.totalReturnGold);
			}
			if(labReturnSoul){
				labReturnSoul.text = GameManager.GetInstance().GetPlayer().ToChineseK(currentSelect.sailorInfo.awardSoldiers);
			}
			sailorController.selectRemoveSailor = currentSelect;
		}
		if(soulObj != null){
			// The soul row is visible only while the ShipSoul function is Open.
			FunctionShieldState soulState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShipSoul);
			if(soulState == FunctionShieldState.Open){
				soulObj.SetActive(true);
			}else{
				soulObj.SetActive(false);
			}
		}
	}
	
	//解雇水手 移除水手
	public void OnRemoveSailor(){
		// Removes whoever sits in slot currentSelectIndex for the sailor's type; the chosen
		// selection must be set.
		byte index = sailorController.currentSelectIndex;
		SailorData data = null;
		if(positionDetail){
			data = sailorController.selectPositionSailor;
		}else{
			data = sailorController.currentSelectSailor;
		}
		sailorController.ApplyRemoveSailor(data.sailorInfo.hugeTypeId, index);
	}
	
	//展开升级界面
	public void OnUpgradeSailorLv(){
		upgradeObj.SetActive(true);
		SailorData data = null;
		if(positionDetail){
			data = sailorController.selectPositionSailor;
		}else{
			data = sailorController.currentSelectSailor;
		}
		upgradeObj.GetComponent<SailorUpgradeLvItem>().SetItemValue(data);
	}
	
	public void OnDeleteSailor() {	
		removeObj.SetActive(true);
		// Uses the sailor recorded by the last Refresh.
		removeObj.GetComponent<SailorRemoveItem>().SetItemValue(sailorController.selectRemoveSailor);
	}

	public void SetRecruitDetial(SailorData sailorData){
		recruitDetial = sailorData;
		isRecruitDetail = true;
		// Switches to preview mode and redraws at once.
		Refresh();
	}

	//解雇所获得的矿石数量
	public int GetDeleteGold(SailorData sailorData){
		int gold = 0;
		List<SailorInfo> sailorList = SailorPool.GetSailorInfoList(sailorData.sailorInfo.tinyTypeId, sailorData.sailorInfo.quality, sailorData.sailorInfo.level);
		foreach(SailorInfo sailorInfo in sailorList){
			if(sailorInfo.level != sailorData.sailorInfo.level){
				gold += sailorInfo.upLevelNeedGold;
			}
		}
		gold = (int)(gold * 0.8f);
		return gold;
	}

	public void OnClose(){
		// Leaving preview mode here means the next Refresh shows the controller's selection again.
		isRecruitDetail = false;
		this.gameObject.SetActive(false);
	}

	public void OnCloseRemoveDetail(){
		removeObj.SetActive(false);
	}

	public void OnCloseUpgradeDetail(){
		upgradeObj.SetActive(false);
	}

	#region dependence controller
	SailorController sailorController{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
		}
	}
	#endregion
}
