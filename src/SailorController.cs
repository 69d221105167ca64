/*
 * Holds the player's owned sailors and a separate checked subset used for batch dismissal.
 * Requests go out through the SailorAction singleton, and the matching server replies arrive in
 * the On* methods, which update sailor records and warship cabins and then refresh the current
 * panel. Init asks for the full list, and IsEnd turns true only once OnApplyAllSailorList has
 * filled it. A cabin keeps a sailor list and a parallel position-state list, both indexed by slot:
 * placing a sailor writes state 2 with the sailor, and clearing writes state 1 with null. The
 * ship-house and warship controllers are looked up from the player on every access.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SailorController : IHandler {
	/// <summary>
	/// Owned sailors. OnApplyAllSailorList and OnApplyDismissalSailor refill this same list object
	/// in place, so the reference handed out by GetAllSailorsList stays current.
	/// </summary>
	private List<SailorData> sailorDataList = new List<SailorData>();
	/// <summary>
	/// Sailors ticked for batch dismissal. AddCheckQualitySailor skips ones already present but
	/// AddCheckedSailorData does not, and the dismissal reply empties the list.
	/// </summary>
	private	List<SailorData> checkedSailorDataList = new List<SailorData>();
	public SailorData currentSelectSailor = null;
	public SailorData selectRemoveSailor = null;
	public SailorData selectPositionSailor = null;
	public int resetUpgradeCost = 0;
	
	/// <summary>
	/// Slot index inside the selected ship's cabin, read by GetFitSailorList and by
	/// SailorDetailItem when removing a sailor.
	/// </summary>
	public byte currentSelectIndex = 0;
	[HideInInspector]
	public bool isUpgraded = false;

	//删除水手回馈奖励
	public int totalReturnGold = 0;
	public int returnSailorSoul = 0;

	public ushort oldInfoId = 0; //旧的信息id 
	
	/// <summary>
	/// Set only by OnApplyAllSailorList. In demo mode no list request goes out, so it stays false
	/// until that reply method runs.
	/// </summary>
	private bool isInitFinish = false;

	/// <summary>
	/// Whether the last officer level-up jumped more than one level; see OnApplyUpgradeSailorLv.
	/// </summary>
	private bool IsCrit;

	/// <summary>
	/// Read by SailorData.CompareTo to choose between its two orderings.
	/// </summary>
	public SailorSortState sailorSortState = SailorSortState.SHIP_HOUSE;

	public bool isBatchFire = false;		//是否批量解雇
	
	#region public function
	public HandlerType GetHanderType(){
		return HandlerType.Sailor;
	}

	/// <summary>
	/// The player argument is not used; initialisation is just the list request.
	/// </summary>
	public void Init(Player oPlayer){
		ApplyAllSailorList();
	}

	public bool IsEnd(){
		return isInitFinish;
	}

	public void AddNewSailor(SailorData sailorData){
		sailorDataList.Add(sailorData);
	}
	#endregion

	#region  greet to server
	//获取所有士兵
	public void ApplyAllSailorList(){
		if (GameManager.GetInstance().IsDemo) {
		} else {
			SailorAction.GetInstance().ApplyAllSailorList();
		}
	}
	
	//修改士兵
	public void ApplyChangeSailor(byte sailorType, byte index, int newSailorId){
		// The target ship is the ship-house's currently selected ship, so curSelectShip must be
		// set before calling; its id is narrowed to ushort.
		SailorAction.GetInstance().ApplyChangeSailor(sailorType, index, newSailorId, (ushort)shipHouseController.curSelectShip.id);
	}
	
	//移除士兵
	public void ApplyRemoveSailor(byte sailorType, byte index){
		SailorAction.GetInstance().ApplyRemoveSailor(sailorType, index, (ushort)shipHouseController.curSelectShip.id);
	}
	
	//升级
	public void ApplyUpgradeSailor(){
		SailorAction.GetInstance().ApplyUpgradeSailor(currentSelectSailor.id);
	}

	public void ApplyResetUpgradeInfo(){
		SailorAction.GetInstance().ApplyResetUpgradeInfo(currentSelectSailor.id);
	}
	
	//放弃升级奖励
	public void ApplyResetUpgrade(List<int> levelList){
		SailorAction.GetInstance().ApplyResetUpgrade(currentSelectSailor.id, levelList);
	}

	//解雇
	public void ApplyDismissalSailor(){
		// All-or-nothing guard: if any checked sailor still has a ship, tip 40007 is shown and no
		// request is sent for any of them.
		foreach(SailorData sailorData in checkedSailorDataList){
			if(sailorData.shipId != 0){
				TipManager.GetInstance().ShowTip(40007);
				return;
			}
		}
		SailorAction.GetInstance().ApplyDismissalSailor(checkedSailorDataList);
	}

	//解雇单独士兵
	public void ApplyRemoveSailor(SailorData sailorData){
		List<SailorData> list = new List<SailorData>();
		list.Add(sailorData);
		SailorAction.GetInstance().ApplyDismissalSailor(list);
	}

	//军官升级
	public void ApplyUpgradeSailorLv(int sailorId, byte dim){
		SailorAction.GetInstance().ApplyUpgradeSailorLv(sailorId, dim);
	}
	#endregion

	#region  get back from server
	//回复军官升级
	public void OnApplyUpgradeSailorLv(int sailorId, ushort infoId, byte sailorLv, bool needTip = true){
		// The sailor must be in the owned list. A jump of more than one level counts as critical:
		// from currentLv 5, a reply of 7 gives 6 < 7, so it is a crit and the tip shows +2; a
		// reply of 6 gives no crit and +1.
		SailorData sailorData = GetSailorData(sailorId);
		if(sailorData.currentLv + 1 < sailorLv){
			IsCrit = true;
		}else{
			IsCrit = false;
		}
		if(needTip){
			TipManager.GetInstance().ShowSailorLvUp(IsCrit, sailorLv - sailorData.currentLv);
		}
		// The previous info id is kept in oldInfoId before the new one replaces it. Because
		// sailorInfo resolves from infoId on every read, the sailor's stats change at once.
		oldInfoId = sailorData.infoId;
		sailorData.infoId = infoId;
		sailorData.currentLv = sailorLv;
		// Ship properties are recalculated only when GetWarship returns a ship for the sailor's
		// shipId.
		AbsWarship warship = warshipController.GetWarship(sailorData.shipId);
		if(warship != null){
			shipHouseController.ShipPropertyChange(warship, PropertyChangeSource.SailorLvUp);
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	//回复所有士兵
	public void OnApplyAllSailorList(List<SailorData> list){
		// Replaces the contents in place and marks initialisation done for IsEnd.
		sailorDataList.Clear();
		sailorDataList.AddRange(list);
		isInitFinish = true;
	}

	//回复修改士兵
	public void OnApplyChangeSailor(byte sailorType, byte index, int newSailorId, int oldSailorId, int warshipId){
		// Used unguarded below, so the reply must name a known warship.
		AbsWarship warship = warshipController.GetWarship(warshipId);

		// Only sailors of the given type are touched. The incoming sailor is first cleared from
		// any slot it holds on its previous ship (state 1, null), which also covers a move inside
		// the same ship. It is then written into slot index of this ship with state 2. The
		// outgoing sailor only loses its shipId, since its slot is overwritten. Example: a gunner
		// moving from ship A slot 0 to ship B slot 2 empties A[0] and fills B[2].
		foreach (SailorData sailorData in sailorDataList) 
		{
			if (sailorData.sailorInfo.hugeTypeId == sailorType) {
				if(sailorData.id == newSailorId){
					AbsWarship oldWarship = warshipController.GetWarship(sailorData.shipId);
					if(oldWarship != null){
						if(sailorType == (byte)SailorType.GUNNER){
							if(oldWarship.gunnerCabin.GetSailorList().Contains(sailorData))
							{
								int oldIndex = oldWarship.gunnerCabin.GetSailorList().IndexOf(sailorData);
								oldWarship.gunnerCabin.GetPositionStateList()[oldIndex] = 1;
								oldWarship.gunnerCabin.GetSailorList()[oldIndex] = null;
							}
						}
						else if(sailorType == (byte)SailorType.SEAMAN){
							if(oldWarship.seamanCabin.GetSailorList().Contains(sailorData))
							{
								int oldIndex = oldWarship.seamanCabin.GetSailorList().IndexOf(sailorData);
								oldWarship.seamanCabin.GetPositionStateList()[oldIndex] = 1;
								oldWarship.seamanCabin.GetSailorList()[oldIndex] = null;
							}
						}
					}

					sailorData.shipId = (ushort)warshipId;
					if(sailorType == (byte)SailorType.GUNNER){
						warship.gunnerCabin.GetPositionStateList()[index] = 2;
						warship.gunnerCabin.GetSailorList()[index] = sailorData;
					}else if(sailorType == (byte)SailorType.SEAMAN){
						warship.seamanCabin.GetPositionStateList()[index] = 2;
						warship.seamanCabin.GetSailorList()[index] = sailorData;
					}
				}else if(sailorData.id == oldSailorId){
					sailorData.shipId = 0;
				}
			}
		}

		shipHouseController.ShipPropertyChange(warship, PropertyChangeSource.EquipSailor);

		// The confirmation sound depends on region and channel. America plays nothing. Android_Sj,
		// Russian and Europe play a clip chosen by ship nationality 1 to 5, and nothing for other
		// values. Any other setup, except the WP_Gfinder channel, plays the default clip, or in
		// Korea one of two clips.
		if (AccountControl.GetInstance().GetAreaType() == AreaType.America) {
		} else if(AccountControl.Channel == ChannelType.Android_Sj || AccountControl.GetInstance().GetAreaType() == AreaType.Russian 
		          || AccountControl.GetInstance().GetAreaType() == AreaType.Europe) {
			switch (warship.GetWarshipInfo().nationality) {
			case 1:
				MusicManager.instance.Play (AudioConfig.Sailor_IsWork_Formosa_J);
				break;
			case 2:
				MusicManager.instance.Play (AudioConfig.Sailor_IsWork_Formosa_G);
				break;
			case 3:
				MusicManager.instance.Play (AudioConfig.Sailor_IsWork_Formosa_Y);
				break;
			case 4:
				MusicManager.instance.Play (AudioConfig.Sailor_IsWork_Formosa_M);
				break;
			case 5:
				MusicManager.instance.Play (AudioConfig.Russ_Sailor_IsWork);
				break;
			default:
				break;
			}
		} else if(AccountControl.Channel!=ChannelType.WP_Gfinder){
			if(AccountControl.GetInstance().GetAreaType()==AreaType.Korea){
				// Integer Random.Range excludes the upper bound, so this yields 0 or 1 with equal
				// odds.
				int rad = UnityEngine.Random.Range(0,2);
				if(rad == 0){
					MusicManager.instance.Play (AudioConfig.Sailor_IsWork_01_korea);
				}else{
					MusicManager.instance.Play (AudioConfig.Sailor_IsWork_02_korea);
				}
			}else{
				MusicManager.instance.Play (AudioConfig.Sailor_IsWork);
			}
		}

		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	//回复移除士兵
	public void OnApplyRemoveSailor(ushort warshipId, byte sailorType, byte positionIndex){
		SailorData sailorData;
		AbsWarship warship = warshipController.GetWarship(warshipId);
		if(warship != null){
			if(sailorType == (byte)SailorType.GUNNER){
				if(warship.gunnerCabin != null)
				{
					if(warship.gunnerCabin.GetSailorList() != null && positionIndex < warship.gunnerCabin.GetSailorList().Count)
					{
						sailorData = warship.gunnerCabin.GetSailorList()[positionIndex];
						sailorData.shipId = 0;
						if(warship.gunnerCabin.GetPositionStateList() != null && positionIndex < warship.gunnerCabin.GetPositionStateList().Count)
						{
							warship.gunnerCabin.GetPositionStateList()[positionIndex] = 1;
							warship.gunnerCabin.GetSailorList()[positionIndex] = null;
						}
					}
				}
			}else if(sailorType == (byte)SailorType.SEAMAN){
				if(warship.seamanCabin != null)
				{
					if(warship.seamanCabin.GetSailorList() != null && positionIndex < warship.seamanCabin.GetSailorList().Count)
					{
						sailorData = warship.seamanCabin.GetSailorList()[positionIndex];
						sailorData.shipId = 0;
						if(warship.seamanCabin.GetPositionStateList() != null && positionIndex < warship.seamanCabin.GetPositionStateList().Count)
						{
							warship.seamanCabin.GetPositionStateList()[positionIndex] = 1;
							warship.seamanCabin.GetSailorList()[positionIndex] = null;	
						}
					}
				}
			}
			
			warship.ReSetFightProperty();
		}
		// Both selections are cleared even when the warship is not found.
		currentSelectSailor = null;
		selectPositionSailor = null;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}


	/// <summary>
	/// Locks both cabins and recomputes fight properties; sailor shipIds are left unchanged here.
	/// </summary>
	public void OnRemoveAllSailors(ushort warshipId){
		AbsWarship warship = warshipController.GetWarship(warshipId);
		warship.gunnerCabin.LockCabin();
		warship.seamanCabin.LockCabin();
		warship.ReSetFightProperty();
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	//回复换船长
	public void OnChangeCaptain(ushort warshipId, WarshipCabin gunnerCabin, WarshipCabin seamanCabin){
		AbsWarship warship = warshipController.GetWarship(warshipId);
		if(warship == null){
			Debug.Log("No found warship !!!");
			return;
		}
		for(int i = 0; i < warship.gunnerCabin.GetSailorList().Count; i++){
			SailorData sailorData = warship.gunnerCabin.GetSailorList()[i];
			if(sailorData != null && gunnerCabin.GetPositionStateList()[i] == 0){
				sailorData.shipId = 0;
			}
		}
		for(int i = 0; i < warship.seamanCabin.GetSailorList().Count; i++){
			SailorData sailorData = warship.seamanCabin.GetSailorList()[i];
			if(sailorData != null && seamanCabin.GetPositionStateList()[i] == 0){
				sailorData.shipId = 0;
			}
		}
		// The warship now holds the passed cabin objects themselves.
		warship.gunnerCabin = gunnerCabin;
		warship.seamanCabin = seamanCabin;
		warship.ReSetFightProperty();
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	
	//回复升级
	public void OnApplyUpgradeSailor(){
		// Set here and not reset anywhere in this class.
		isUpgraded = true;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void OnApplyResetUpgradeInfo(){
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	//解雇
	public void OnApplyDismissalSailor(List<int> list, int totalReturnGold, int totalReturnSoul){
		checkedSailorDataList.Clear();
		List<SailorData> newList = new List<SailorData>();
		foreach(SailorData sailorData in sailorDataList){
			bool isRemove = false;
			// Linear scan of the reply ids for each owned sailor; ids that are not owned are
			// ignored.
			for(int i = 0; i != list.Count; i++){
				if(sailorData.id == list[i]){
					if(sailorData.shipId != 0)
					{
						warshipController.GetWarship(sailorData.shipId).ReSetFightProperty();
					}
						
					isRemove = true;
					break;
				}
			}
			if(isRemove){
			}else{
				newList.Add(sailorData);
			}
		}
		// Refills the same list object rather than replacing it.
		sailorDataList.Clear();
		sailorDataList.AddRange(newList);
		this.totalReturnGold = totalReturnGold;	
		this.returnSailorSoul = totalReturnSoul;
		selectRemoveSailor = null;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	//删除水手回馈奖励
	public void ApplyRemoveSailorReward(SailorData data){
		if(IsSelfSailor(data)){
			List<SailorData> list = new List<SailorData>();
			list.Add(data);
			SailorAction.GetInstance().ApplyRemoveSailorReward(list);
		}

	}

	/// <summary>
	/// Overwrites the reward totals rather than adding to them; the batch reward tip appears only
	/// when isBatchFire is set.
	/// </summary>
	public void OnApplyRemoveSailorReward(int returnGold, int sailorSoul){
		totalReturnGold = returnGold;
		returnSailorSoul = sailorSoul;
		PanelManager.GetInstance().RefrushCurrentPanel();
		if(isBatchFire)
		{
			TipManager.GetInstance().ShowBatchFireSailorReward();
		}
	}
	#endregion

	#region local function
	//添加到选择列表
	public void AddCheckedSailorData(SailorData sailorData){
		// Null sailors or ones without info are ignored; there is no duplicate check.
		if(sailorData == null || sailorData.sailorInfo == null){
			return;
		}
		checkedSailorDataList.Add(sailorData);
	}
	//删除选择列表
	public void RemoveCheckedSailorData(SailorData sailorData){
		// List.Remove drops only one occurrence.
		if(checkedSailorDataList.Contains(sailorData)){
			checkedSailorDataList.Remove(sailorData);
		}
	}

	/// <summary>
	/// Checks every owned sailor of this quality that is not already checked.
	/// </summary>
	public void AddCheckQualitySailor(SailorQualityType type){
		for(int i = 0; i < sailorDataList.Count; i++ ){
			if(sailorDataList[i].sailorInfo.quality==(byte)type && !checkedSailorDataList.Contains(sailorDataList[i])){
				checkedSailorDataList.Add(sailorDataList[i]);
			}
		}
	}
	public void RemoveCheckQualitySailor(SailorQualityType type){
		for(int i = 0; i < sailorDataList.Count; i++){
			if(sailorDataList[i].sailorInfo.quality==(byte)type
			   && checkedSailorDataList.Contains(sailorDataList[i])){
				checkedSailorDataList.Remove(sailorDataList[i]);
			}
		}
	}
	/// <summary>
	/// Returns the live list, so changes made by callers affect the dismissal request.
	/// </summary>
	public List<SailorData> GetCheckedSailorDataList(){
		return checkedSailorDataList;
	}

	//获取水手列表
	public List<SailorData> GetSeamenList(){
		List<SailorData> list = new List<SailorData>();
		for(int i = 0; i < sailorDataList.Count; i++){
			SailorInfo info = sailorDataList[i].sailorInfo;
			if(info.hugeTypeId == (byte)SailorType.SEAMAN){
				list.Add(sailorDataList[i]);
			}
		}
		return list;
	}
	//获取炮手列表
	public List<SailorData> GetGunnerList(){
		List<SailorData> list = new List<SailorData>();
		for(int i = 0; i < sailorDataList.Count; i++){
			SailorInfo info = sailorDataList[i].sailorInfo;
			if(info.hugeTypeId == (byte)SailorType.GUNNER){
				list.Add(sailorDataList[i]);
			}
		}
		return list;
	}
	//船型，士兵类型  获取拥有的匹配的水手或者炮手列表
	public List<SailorData> GetFitSailorList(SailorType sailorType, SailorPostType sailorPostType){
		List<SailorData> list = new List<SailorData>();
		byte index = currentSelectIndex;
		WarshipCabin cabin = new WarshipCabin();
		if(sailorType == SailorType.GUNNER){
			cabin = shipHouseController.curSelectShip.gunnerCabin;
		}else if(sailorType == SailorType.SEAMAN){
			cabin = shipHouseController.curSelectShip.seamanCabin;
		}

		SailorData selectSailor = new SailorData();
		foreach(SailorData sailorData in sailorDataList){
			// The cabin's sailor list must have an entry at index.
			if(cabin.GetSailorList()[index]!=null && sailorData.id == cabin.GetSailorList()[index].id){
				selectSailor = sailorData;
			}else if (sailorData.sailorInfo.hugeTypeId == (byte)sailorType)
			{	
				switch ((SailorPostType)sailorData.sailorInfo.tinyTypeId) {
				case SailorPostType.PIERCING_GUNNER:
				case SailorPostType.PRECISION_GUNNER:
				case SailorPostType.MAIN_GUNNER:
				case SailorPostType.SEAMAN:
				case SailorPostType.HELMSMAN:
				case SailorPostType.MECHANIC:
					if (sailorData.sailorInfo.tinyTypeId == (byte)sailorPostType)
					{
						list.Add (sailorData);
					}

					break;
				case SailorPostType.GUNNER_OFFICER_NOR:
				case SailorPostType.BOATSWAIN_NOR:
				case SailorPostType.GUNNER_OFFICER_ATK:
				case SailorPostType.GUNNER_OFFICER_CRIT:
				case SailorPostType.BOATSWAIN_HP:
				case SailorPostType.BOATSWAIN_DOGE:
					list.Add (sailorData);
					break;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Same candidates, keeping only sailors with shipId 0, that is, not on any ship.
	/// </summary>
	public List<SailorData> GetFitSailorListNoShip(SailorType sailorType, SailorPostType sailorPostType){
		List<SailorData> list = GetFitSailorList(sailorType, sailorPostType);
		List<SailorData> newList = new List<SailorData>();
		foreach(SailorData sailorData in list){
			if(sailorData.shipId == 0){
				newList.Add(sailorData);
			}
		}
		return newList;
	}

	/// <summary>
	/// Linear search that returns the first match, or null.
	/// </summary>
	public SailorData GetSailorData(int sailorId){
		foreach(SailorData sailorData in sailorDataList){
			if(sailorData.id == sailorId){
				return sailorData;
			}
		}
		return null;
	}

	public List<SailorData> GetAllSailorsList(){
		return sailorDataList;
	}

	//是否自己的水手
	public bool IsSelfSailor(SailorData sailorData){
		if (sailorDataList.Contains(sailorData)) {
			return true;
		}
		return false;
	}
	#endregion

	#region dependence controller

	/// <summary>
	/// Resolved from the player on every access, never cached.
	/// </summary>
	ShipHouseController shipHouseController{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
		}
	}
	
	WarshipController warshipController{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
	#endregion
}
