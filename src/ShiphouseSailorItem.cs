/*
 * Shows a sailor card in the ship house: name, level, assigned ship, three stats chosen by huge
 * type, and the quality, type and border sprites. Clicking the icon toggles normalObj. The change
 * and remove buttons act on the controller's currentSelectIndex. The delete and detail buttons
 * first record the sailor on the controller and then call ShipHousePanel.
 */
using UnityEngine;

public class ShiphouseSailorItem : MonoBehaviour,IItemValue {
	public UILabel labName;
	public UILabel labLevel;
	public UILabel labShip;
	public UILabel labAtkAndHp;
	public UILabel labAtkAndHpValue;
	public UILabel labCrit;
	public UILabel labCritValue;
	public UILabel labHitDoge;
	public UILabel labHitDogeValue;
	public GameObject shipObj;

	public GameObject buttonShangRen;
	public GameObject buttonTuiYi;
	public GameObject normalObj;

	public UISprite sprQuality;
	public UISprite spriteType;
	public UISprite sprBorder;
	public UIIcon sailorIcon;

	private SailorData sailorData;
	private Vector3 initPos;

	private WarshipController warshipController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;}
	}

	private SailorController sailorController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;}
	}

	/// <summary>
	/// Each card starts with normalObj visible; OnClickIcon flips it from there.
	/// </summary>
	void Awake(){
		normalObj.SetActive(true);
	}

	public void SetItemValue (object item){
		sailorData = (SailorData)item;
		Refresh();
	}
	
	public object GetItemValue (){
		return sailorData;
	}

	void Refresh(){
		labName.text = sailorData.sailorInfo.name;

		labLevel.text = "LV" + sailorData.currentLv;

		// A null warship hides the ship row; otherwise the ship label's color comes from the
		// warship's level.
		AbsWarship aw = warshipController.GetWarship(sailorData.shipId);
		sailorIcon.SetIcon(sailorData.sailorInfo);
		if(aw != null){
			shipObj.SetActive(true);
			labShip.color = Config.GetShipColor(aw.warshipInfo.lv);
			labShip.text = aw.shipName;
		}
		else
			shipObj.SetActive(false);

		// Huge type 1 shows attack, crit and hit; type 2 shows hp, resist-crit and dodge; any
		// other type leaves these labels as they were.
		if(sailorData.sailorInfo.hugeTypeId == 1){
			labAtkAndHp.text = Config.ConfigString[923];
			labAtkAndHpValue.text = sailorData.sailorInfo.atk.ToString();

			labCrit.text = Config.ConfigString[929];
			labCritValue.text = sailorData.sailorInfo.crit.ToString();

			labHitDoge.text = Config.ConfigString[927];
			labHitDogeValue.text = sailorData.sailorInfo.hit.ToString();
		}
		else if(sailorData.sailorInfo.hugeTypeId == 2){
			labAtkAndHp.text = Config.ConfigString[925];
			labAtkAndHpValue.text = sailorData.sailorInfo.hpVolume.ToString();

			labCrit.text = Config.ConfigString[930];
			labCritValue.text = sailorData.sailorInfo.resistCrit.ToString();

			labHitDoge.text = Config.ConfigString[928];
			labHitDogeValue.text = sailorData.sailorInfo.dodge.ToString();
		}


		sprQuality.spriteName = sailorData.sailorInfo.GetQualitySpriteName();

		spriteType.spriteName = sailorData.sailorInfo.GetTinyTypeSpriteName();
		// Resizes the widget to the new sprite's native pixel size.
		spriteType.MakePixelPerfect();

		sprBorder.spriteName = Config.GetBorderSpriteName(sailorData.sailorInfo.quality, false);
	}

	public void OnClickIcon(){
		if(normalObj.activeSelf == true)
		{
			normalObj.SetActive(false);
		}
		else
		{
			normalObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// The sailor is stored as selectPositionSailor before the change request goes out. The ship
	/// house view is then reshown if that panel exists.
	/// </summary>
	public void OnChangeSailor(){
		byte tempIndex = sailorController.currentSelectIndex;
		sailorController.selectPositionSailor = sailorData;
		sailorController.ApplyChangeSailor(sailorData.sailorInfo.hugeTypeId,tempIndex,sailorData.id);
		ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
		if(shipHousePanel != null){
			shipHousePanel.OnShowShipHouse();
		}
	}
	
	/// <summary>
	/// Unlike OnChangeSailor, this does not reshow the ship house panel.
	/// </summary>
	public void OnRemoveSailor(){
		byte tempIndex = sailorController.currentSelectIndex;
		sailorController.ApplyRemoveSailor(sailorData.sailorInfo.hugeTypeId,tempIndex);
	}
	
	/// <summary>
	/// The selection is written before DeleteSailor runs; when the panel is missing, neither
	/// happens.
	/// </summary>
	public void OnDeleteSailor(){
		ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
		if(shipHousePanel != null){
			sailorController.selectRemoveSailor = sailorData;

			shipHousePanel.DeleteSailor();
		}
	}
	
	/// <summary>
	/// The sailor is written to currentSelectSailor before ShowSailorDetials runs; nothing happens
	/// if the panel is missing.
	/// </summary>
	public void OnShowDetail(){
		ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
		if(shipHousePanel != null){
			sailorController.currentSelectSailor = sailorData;
			shipHousePanel.ShowSailorDetials();
		}
	}
}
