/*
 * Fills one row of a sailor upgrade-property list. SetIndex chooses which upgrade slot the row
 * reads, and SetItemValue stores the sailor and calls Refresh. Refresh sets the three stat-name
 * labels according to the sailor's huge type. Toggling the row's checkbox raises or lowers the
 * controller's resetUpgradeCost by 50.
 */
using UnityEngine;

public class SailorUpgradeProperty : MonoBehaviour,IItemValue {
	public UILabel labAtkHpName;
	public UILabel labCritName;
	public UILabel labHitDogeName;
	public UILabel labAtkHpValue;
	public UILabel labCritValue;
	public UILabel labHitDogeValue;
	public UIToggle toggle;
	
	private SailorController sailorController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;}
	}
	
	private SailorData sailorData;
	
	/// <summary>
	/// Stored as a byte, so SetIndex truncates values: 300 becomes 44. It is read by Refresh, so
	/// SetIndex has to run before SetItemValue to take effect.
	/// </summary>
	private byte index;

	public void SetItemValue (object item){
		sailorData = (SailorData)item;
		Refresh();
	}
	
	public object GetItemValue (){
		return sailorData;
	}
	
	public void Refresh(){
		SailorProperty sailorProperty = new SailorProperty();
		
		SailorInfo sailorInfo = new SailorInfo();
		// When the table has no entry for this index, the freshly constructed defaults are kept.
		if(sailorData.GetUpgradePropTable().ContainsKey(index)){
			sailorProperty = sailorData.GetUpgradePropTable()[index];
			sailorInfo = SailorPool.GetSailorInfo(sailorData.sailorInfo.quality,sailorData.sailorInfo.tinyTypeId,index);
		}
		
		if(sailorData.sailorInfo.hugeTypeId == 1){
			labAtkHpName.text = Config.ConfigString[147];
            labCritName.text = Config.ConfigString[148];
            labHitDogeName.text = Config.ConfigString[149];
		}
		else if(sailorData.sailorInfo.hugeTypeId == 2){
			labAtkHpName.text = Config.ConfigString[150];
            labHitDogeName.text = Config.ConfigString[152];
            labCritName.text = Config.ConfigString[151];
		}
	}
	
	public void UsingEnabled(bool isEnabled){
		gameObject.SetActive(isEnabled);
	}
	
	public void SetIndex(int index){
		this.index = (byte)index;
	}
	
	/// <summary>
	/// Checking adds 50 and unchecking subtracts 50, so one check followed by one uncheck leaves
	/// the cost unchanged. This only balances if each toggle change reaches this handler once.
	/// </summary>
	public void OnChecked(){
		if(toggle.value)
			sailorController.resetUpgradeCost += 50;
		else
			sailorController.resetUpgradeCost -= 50;
	}
}
