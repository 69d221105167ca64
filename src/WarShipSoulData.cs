/*
 * One soul slot on a warship: its table id, slot index and level, plus the ship it belongs to.
 * Upgrade costs and property values come from the WarShipSoulInfo row for id. Whether the slot is
 * open, and its unlock text, come from the limit row for index + 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WarShipSoulData
{
	/// <summary>
	/// 战船魂Id
	/// </summary>
	public int id;

	/// <summary>
	/// 战船魂点位
	/// </summary>
	public byte index;

	/// <summary>
	/// 战船魂等级
	/// </summary>
	public byte level;

	public AbsWarship warShip;

	/// <summary>
	/// Fetched from WarshipReformPool on every access. It is null when id has no row, which the
	/// methods below check.
	/// </summary>
	public WarShipSoulInfo warShipSoulInfo
    {
        get
        {
			return WarshipReformPool.GetWarShipSoulInfo(id);
        }
	}


	/// <summary>
	/// 获取提升所需材料列表
	/// </summary>
	public List<RewardData> GetNeedRewardItemList()
	{
		List<RewardData> itemList = new List<RewardData>();
		if(warShipSoulInfo != null)
		{
			//士兵
			RewardData rewardData = new RewardData();
			rewardData.rewardType = 1;
			rewardData.rewardId = 18;
			// Soldier cost is needSoldersNum / 100 * (10 * level^1.4 - 12 * level + 10),
			// truncated. Example: needSoldersNum 500 at level 1 gives 5 * 8 = 40, and
			// needSoldersNum 100 at level 10 gives about 141.
			rewardData.rewardCount = (int)((warShipSoulInfo.needSoldersNum*1.0f)/100.0f*(10*Math.Pow(level,1.4f)-(float)(level)*12f+10.0f));
			if(rewardData.rewardCount > 0)
			{
				itemList.Add(rewardData);
			}
			//道具
			for(int i=0;i<warShipSoulInfo.needItemIdLists.Length;i++)
			{
				RewardData itemRewardData = new RewardData();
				itemRewardData.rewardType = 3;
				itemRewardData.rewardId = (ushort)warShipSoulInfo.needItemIdLists[i];
				// Each listed item needs needItemNums / 100 * max(0, (level - 10) / 1.1 + 1),
				// truncated. Up to level 8 the factor is 0 and the item is left out. At level 10
				// the factor is 1, and at level 21 it is 11.
				itemRewardData.rewardCount = (int)((warShipSoulInfo.needItemNums*1.0f)/100.0f*Math.Max(0f,((float)(level-10)/1.1f)+1f));
				if(itemRewardData.rewardCount > 0)
				{
					itemList.Add(itemRewardData);
				}
			}
		}
		return itemList;
	}

	/// <summary>
	/// 获取增加属性
	/// </summary>
	public FightProperty GetFightProperty()
	{
		FightProperty fightProperty = new FightProperty();
		if(warShipSoulInfo != null)
		{
			// The value grows linearly: basePropertyNum at level 1, plus addPropertyNum for each
			// further level. Example: base 50, step 10, level 3 gives 70.
			float addPropertyValue = (warShipSoulInfo.basePropertyNum + warShipSoulInfo.addPropertyNum*(level-1));
			fightProperty.SetFightPropertyByType(warShipSoulInfo.addPropertyType,addPropertyValue);
		}
		return fightProperty;
	}
	/// <summary>
	/// 获取当前數值
	/// </summary>
	public int GetCurValue()
	{
		if(warShipSoulInfo != null)
		{
			return (warShipSoulInfo.basePropertyNum + warShipSoulInfo.addPropertyNum*(level-1));
		}
		return 0;
	}
	/// <summary>
	/// 开启说明
	/// </summary>
	public string GetOpenDes()
	{
	   string des = string.Empty;
		// The slot index is 0-based, while limit rows are numbered from 1.
		WarshipGhostLimitInfo limitInfo = WarshipReformPool.GetWarShipSoulLimitInfo(index+1);
		if(limitInfo != null)
		{
			int openlimitLv = limitInfo.needReformLv;
			// needReformLv values of 61 or more are offset by 61 and use strings 2702 or 2703.
			// Example: 63 shows 2703 with {A} as 2.
			if(openlimitLv >= 61)
			{//尖峰时刻
				openlimitLv -= 61;
				if(openlimitLv == 0)
				{
					des = Config.ConfigString[2702];
				}
				else
				{
					des = Config.ConfigString[2703].Replace("{A}",openlimitLv.ToString());
				}

			}
			else
			{
				des = Config.ConfigString[2701].Replace("{A}",openlimitLv.ToString());
			}
		}
		return des;
	}

	/// <summary>
	/// 是否开启
	/// </summary>
	public bool IsOpen()
	{
		if(warShip.warshipReformInfo == null){return false;}
		
		WarshipGhostLimitInfo limitInfo = WarshipReformPool.GetWarShipSoulLimitInfo(index+1);
		if(limitInfo != null)
		{
			int openlimitLv = limitInfo.needReformLv;
			// For offset values, both the reform level and IsSuperShip are required. Below 61,
			// either one opens the slot.
			if(openlimitLv >= 61)
			{//尖峰时刻
				openlimitLv -= 61;
				if(warShip.warshipReformInfo.level >= openlimitLv && warShip.warshipReformInfo.IsSuperShip())
				{return true;}
				return false;
			}
			if(warShip.warshipReformInfo.level >= openlimitLv || warShip.warshipReformInfo.IsSuperShip())
			{return true;}
			return false;
		}
		return false;
	}

	/// <summary>
	/// 是否满级
	/// </summary>
	public bool IsLevelMax()
	{
		if(level >= WarshipReformPool.GetIsFunctionOpenData().warshipGhostMaxLevel){return true;}
		return false;
	}

}
