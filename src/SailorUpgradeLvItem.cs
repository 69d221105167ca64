/*
 * Shows a sailor's next-level upgrade preview: gold cost, next level and three next-level stats
 * chosen by the sailor's huge type, plus a level-up indicator. SetItemValue stores the SailorData
 * and calls Refresh, which first destroys everything under parent. AddTextShow then fills parent
 * with one floating PropertyTextItem per stat gain from GetStringList, one after another.
 * OnUpgradeSailor spends gold through the currency controller and sends the upgrade request with
 * flag 0. UpgradeLevelByDim sends the same request with flag 1, and its method name is handed to
 * UseCurrency together with this game object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SailorUpgradeLvItem : MonoBehaviour,IItemValue {
	public UILabel labCostMoney;
	public UILabel labNextLv;
	public UILabel labNextAtkHp;
	public UILabel labNextCrit;
	public UILabel labNextDogeHit;
	public GameObject parent;
	public GameObject Red_LevelUp;
	PropertyTextItem propertyTextItem = null;
	

	/// <summary>
	/// Looked up from the current player on every access; the as-cast yields null if the handler is
	/// not a SailorController.
	/// </summary>
	private SailorController sailorController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;}
	}
	
	private CurrencyController currencyController{
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;}
	}

	private SailorData sailorData;
	public void SetItemValue (object item){
		sailorData = (SailorData)item;
		Refresh();
	}
	
	public object GetItemValue (){
		return sailorData;
	}

	public void Refresh(){
		// destroy form parentobj
		while(parent.transform.childCount>0)
			DestroyImmediate(parent.transform.GetChild(0).gameObject);


		// The label shows the level after the upgrade, e.g. currentLv 4 is displayed as "Lv5".
		labNextLv.text = "Lv" + (sailorData.currentLv+1);
		labCostMoney.text = Currency.ToChineseK(sailorData.sailorInfo.upLevelNeedGold);

		// Huge type 1 shows attack, crit and hit; type 2 shows hp, resist-crit and dodge; any
		// other type leaves the three labels as they were.
		if(sailorData.sailorInfo.hugeTypeId == 1){
			labNextAtkHp.text = sailorData.GetNextLvSailorInfo().atk.ToString();
			labNextCrit.text = sailorData.GetNextLvSailorInfo().crit.ToString();
			labNextDogeHit.text = sailorData.GetNextLvSailorInfo().hit.ToString();
		}
		else if(sailorData.sailorInfo.hugeTypeId == 2){
			labNextAtkHp.text = sailorData.GetNextLvSailorInfo().hpVolume.ToString();
			labNextCrit.text = sailorData.GetNextLvSailorInfo().resistCrit.ToString();
			labNextDogeHit.text = sailorData.GetNextLvSailorInfo().dodge.ToString();
		}

		// The indicator is optional; an unassigned reference fails Unity's null check and is
		// skipped.
		if(Red_LevelUp) {
			if(sailorData.CanLvUp()){
				Red_LevelUp.SetActive(true);
				
			}
			else{
				Red_LevelUp.SetActive(false);
				
			}
		}
	}
	
	/// <summary>
	/// Coroutine, so it must be run through StartCoroutine. It does not clear parent itself, and
	/// with an empty list it spawns nothing.
	/// </summary>
	public IEnumerator AddTextShow(){
		List<string> stringList =  GetStringList();
		List<PropertyTextItem> itemList = new List<PropertyTextItem>();

		for(int i=0;i<stringList.Count;i++){
			// From the second entry on, it polls the previous item's Animation every 0.1 seconds
			// until it stops. Only then is the next item added, so the texts appear one after
			// another.
			if(i>0){


				//等前一个掉落动画播放结束再开始下一个个数的播放
				while(itemList[i-1].GetComponent<Animation>().isPlaying){
					yield return new WaitForSeconds(0.1f);
				}
			}

			GameObject instantiateObject = NGUITools.AddChild( parent,ResManager.LoadExist(Config.ComponentItemPath + Config.PropertyTextItem) as GameObject);
			instantiateObject.GetComponent<PropertyTextItem>().SetItemValue(stringList[i]);

			itemList.Add(instantiateObject.GetComponent<PropertyTextItem>());
		}

	}
	
	/// <summary>
	/// Compares the current info with the info at sailorController.oldInfoId, so that id must hold
	/// the pre-upgrade info when this runs. Only positive changes are listed, in the order attack,
	/// hp, crit, resist-crit, hit, dodge; e.g. an attack change of 7 yields ConfigString[147] +
	/// "+7".
	/// </summary>
	public List<string> GetStringList(){
		SailorInfo oldSailorInfo = SailorPool.GetSailorInfo(sailorController.oldInfoId);
		List<string> tempStringList = new List<string>();
		
		string tempString = null;


		int tempValue = 0;
		tempValue = sailorData.GetPropertyChangedValue(sailorData.sailorInfo.atk,oldSailorInfo.atk);
		if(tempValue >0) {
			tempString = Config.ConfigString[147]+"+"+tempValue;
			tempStringList.Add(tempString);
		}

		tempValue = sailorData.GetPropertyChangedValue(sailorData.sailorInfo.hpVolume,oldSailorInfo.hpVolume);
		if(tempValue >0) {
			tempString = Config.ConfigString[150]+"+"+tempValue;
			tempStringList.Add(tempString);
		}

		tempValue = sailorData.GetPropertyChangedValue(sailorData.sailorInfo.crit,oldSailorInfo.crit);
		if(tempValue >0) {
			tempString = Config.ConfigString[148]+"+"+tempValue;
			tempStringList.Add(tempString);
		}

		tempValue = sailorData.GetPropertyChangedValue(sailorData.sailorInfo.resistCrit,oldSailorInfo.resistCrit);
		if(tempValue >0) {
			tempString = Config.ConfigString[151]+"+"+tempValue;
			tempStringList.Add(tempString);
		}

		tempValue = sailorData.GetPropertyChangedValue(sailorData.sailorInfo.hit,oldSailorInfo.hit);
		if(tempValue >0) {
			tempString = Config.ConfigString[149]+"+"+tempValue;
			tempStringList.Add(tempString);
		}

		tempValue = sailorData.GetPropertyChangedValue(sailorData.sailorInfo.dodge,oldSailorInfo.dodge);
		if(tempValue >0) {
			tempString = Config.ConfigString[152]+"+"+tempValue;
			tempStringList.Add(tempString);
		}

		return tempStringList;
	}
	
	public void OnUpgradeSailor(){
		// Stops without sending anything when UseCurrency reports failure.
		if(!currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD,sailorData.sailorInfo.upLevelNeedGold,gameObject,"UpgradeLevelByDim"))
			return;

		sailorController.ApplyUpgradeSailorLv(sailorData.id,0);
	}

	public void UpgradeLevelByDim(){
		sailorController.ApplyUpgradeSailorLv(sailorData.id,1);
	}
}
