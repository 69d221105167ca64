/*
 * Represents one owned sailor: its id, an infoId resolved through SailorPool to static info, the
 * ship it sits on (0 when none, as the controllers check) and its current level. Upgrade bonuses
 * accumulate in totalUpgradeProperty and are added to the info's base stats to give fight
 * properties. CompareTo orders sailors for lists and switches rules by the sailor controller's
 * sortState.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SailorData: IComparable {
	public int id;
	public ushort infoId;
	public ushort shipId;
	public byte level = 1;
	public byte currentLv = 1;

	//升级属性 不包含基础属性
	public SailorProperty upgradeProperty = new SailorProperty(); //累积
	public SailorProperty totalUpgradeProperty = new SailorProperty(); //累积
	public Dictionary<byte,SailorProperty> upgradePropTable = new Dictionary<byte,SailorProperty>(); //根据升级等级区分

	/// <summary>
	/// Looked up from SailorPool on every read, so changing infoId changes this at once.
	/// </summary>
	public SailorInfo sailorInfo{
		get{
			return SailorPool.GetSailorInfo (infoId);
		}
	}

	/// <summary>
	/// Adds into the running total; applying the same prop twice counts it twice.
	/// </summary>
	public void AddUpgradeProp(SailorProperty prop){
		totalUpgradeProperty.atk += prop.atk;
		totalUpgradeProperty.hpVolume += prop.hpVolume;
		totalUpgradeProperty.hit += prop.hit;
		totalUpgradeProperty.dodge += prop.dodge;
		totalUpgradeProperty.crit += prop.crit;
		totalUpgradeProperty.resistCrit += prop.resistCrit;
	}

	/// <summary>
	/// Inserts or overwrites the per-level entry.
	/// </summary>
	public void SetUpgradePropTable(byte key, SailorProperty sailorProperty){
		if(!upgradePropTable.ContainsKey(key)){
			upgradePropTable.Add(key, sailorProperty);
		}else{
			upgradePropTable[key] = sailorProperty;
		}
	}

	/// <summary>
	/// Null when no entry exists for that level.
	/// </summary>
	public SailorProperty GetUpgradePropByLevel(byte level){
		if(upgradePropTable.ContainsKey(level)){
			return upgradePropTable[level];
		}
		return null;
	}

	public Dictionary<byte,SailorProperty> GetUpgradePropTable(){
		return upgradePropTable;
	}

	/// <summary>
	/// Base info stat plus accumulated upgrade, field by field: info atk 10 with upgrades of 3
	/// gives 13.
	/// </summary>
	public FightPropertyTable GetFightProperty(){
		FightPropertyTable real = new FightPropertyTable();
		FightProperty fightProperty = new FightProperty();

		real.atk = totalUpgradeProperty.atk + sailorInfo.atk;
		real.hpVolume = totalUpgradeProperty.hpVolume + sailorInfo.hpVolume;
		real.hit = totalUpgradeProperty.hit + sailorInfo.hit;
		real.dodge = totalUpgradeProperty.dodge + sailorInfo.dodge;
		real.crit = totalUpgradeProperty.crit + sailorInfo.crit;
		real.resistCrit = totalUpgradeProperty.resistCrit + sailorInfo.resistCrit;	

		return real;
	}



	/// <summary>
	/// Falls back to the current info when SailorPool has nothing for nextLevelId.
	/// </summary>
	public SailorInfo GetNextLvSailorInfo(){
		SailorInfo nextLvSailorInfo = SailorPool.GetSailorInfo (sailorInfo.nextLevelId);
		if (nextLvSailorInfo != null) {
			return nextLvSailorInfo;
		} else {
			return sailorInfo;
		}
	}

	//show属性 >0 增加属性值
	public int GetPropertyChangedValue(int curProperty, int oldProperty){
		if(curProperty != 0 && curProperty > oldProperty){
			return (curProperty - oldProperty);
		}
		return 0;
	}

	#region 控制器依赖
	WarshipController warshipController{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
	#endregion

	#region 比较器接口
	/// <summary>
	/// Higher quality comes first in both modes. In SHIP_HOUSE mode, within equal quality, sailors
	/// without a ship come first (selfIsEquip is 1 when shipId is 0). Two assigned sailors go by
	/// ascending ship level, then descending currentLv; two unassigned ones go by descending
	/// currentLv. In the other mode, equal quality sorts by descending currentLv, then ascending
	/// hugeTypeId.
	/// </summary>
	public int CompareTo(object obj){
		SailorData sailorData = (SailorData)obj;
		if(sailorController.sailorSortState == SailorSortState.SHIP_HOUSE){
			if(sailorInfo.quality == sailorData.sailorInfo.quality){
				int selfIsEquip = 0;
				int otherIsEquip = 0;
				if(shipId == 0){
					selfIsEquip = 1;
				}
				if(sailorData.shipId == 0){
					otherIsEquip = 1;
				}
				if(selfIsEquip == 0 && selfIsEquip == otherIsEquip){
					AbsWarship selfShip = warshipController.GetWarship(shipId);
					AbsWarship otherShip = warshipController.GetWarship(sailorData.shipId);
					if(selfShip.warshipInfo.lv == otherShip.warshipInfo.lv){
						return sailorData.currentLv.CompareTo(currentLv);
					}else{
						return (selfShip.warshipInfo.lv.CompareTo(otherShip.warshipInfo.lv));
					}
				}else if(selfIsEquip == otherIsEquip){
					return sailorData.currentLv.CompareTo(currentLv);
				}else{
					return otherIsEquip.CompareTo(selfIsEquip);
				}
			}else{
				return sailorData.sailorInfo.quality.CompareTo(sailorInfo.quality);
			}
		}else{
			if(sailorInfo.quality == sailorData.sailorInfo.quality){
				if(currentLv == sailorData.currentLv){
					return sailorInfo.hugeTypeId.CompareTo(sailorData.sailorInfo.hugeTypeId);
				}else{
					return sailorData.currentLv.CompareTo(currentLv);
				}
			}else{
				return sailorData.sailorInfo.quality.CompareTo(sailorInfo.quality);
			}
		}
	}
	#endregion

	#region local function

	/// <summary>
	/// Needs currentLv below the player's level and enough gold for upLevelNeedGold of the current
	/// info.
	/// </summary>
	public bool CanLvUp(){
		Player player = GameManager.GetInstance().GetPlayer();
		if(currentLv < player.level && sailorInfo.upLevelNeedGold <= player.gold){
			return true;
		}else{
			return false;
		}
	}

	#endregion

	#region dependence controller
	SailorController sailorController{
		get{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
		}
	}
	#endregion
}
