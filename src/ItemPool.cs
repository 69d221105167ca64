/*
 * Loads item entries from XML into a static table keyed by item id. Each entry's dollar-separated
 * stage ids and comma-separated crafting material ids and counts are parsed into lists. Lookups by
 * id return null on a miss. The reverse lookup scans the item entries first, then the warship
 * equipment table, for the first entry whose material list contains a given id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine;

//道具列表
public class ItemPool : IDatabase
{
	static Dictionary<int,ItemInfo> tableInfo = new Dictionary<int, ItemInfo>();
	static Dictionary<int,BackpackInfo> backpackInfo = new Dictionary<int, BackpackInfo>();

    #region IDatabase 成员
    /// <summary>
    /// 读取信息列表
    /// </summary>
    /// <returns></returns>
    public override IEnumerator Read()
    {
        tableInfo.Clear();
		backpackInfo.Clear();
		ItemInfo iteminfo = new ItemInfo();
        BackpackInfo info;
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(iteminfo,"Data/item",true));
		List<object> datas = XmlHelper.GetInstance().alList;
		for(int i =0;i<datas.Count;i++)
		{
			info=(BackpackInfo)datas[i];
			// An empty or null guankaId yields an empty list rather than failing.
			info.GuankaIds = GetIDsFromStr(info.guankaId);
			// The string is split on commas, so "10,11" becomes 10 and 11; a null or empty string
			// leaves the list as it is.
			if(info.composeGoodsIds!=null && !info.composeGoodsIds.Equals(string.Empty))
			{
				string[] idStrList = info.composeGoodsIds.Split(',');
				for(int j=0;j<idStrList.Length;++j)
				{
					info.composeGoodsIdList.Add(int.Parse(idStrList[j]));
				}
			}
			if(info.composeGoodsNums!=null && !info.composeGoodsNums.Equals(string.Empty))
			{
				string[] numStrList = info.composeGoodsNums.Split(',');
				for(int j=0;j<numStrList.Length;++j)
				{
					info.composeGoodsNumList.Add(int.Parse(numStrList[j]));
				}
			}
			
			// Add throws ArgumentException on a duplicate id and stops the load.
			backpackInfo.Add(info.id,info);
			tableInfo.Add(info.id,(ItemInfo)info);

        }
       
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
    #endregion

    //通过id读取 信息
    public static ItemInfo GetInfo(int id)
	{
		if(tableInfo.ContainsKey(id))
		{
			return tableInfo[id];
		}
		return null;
	}
	
	//通过ID读取某个道具信息
	public static BackpackInfo GetBackPackInfo(int id)
	{
		if(backpackInfo.ContainsKey(id))
		{
			return backpackInfo[id];
		}
		return null;
	}
	//获取所有道具列表
	public static Dictionary<int,BackpackInfo> GetPackpackInfoList()
	{
		// Returns the live table rather than a copy.
		return backpackInfo;
	}
	public List<int> GetIDsFromStr(string id)
	{
		List<int> list = new List<int>();
		
		if(id!=null && !id.Equals(string.Empty))
		{
			string[] idStrList = id.Split('$');
			for(int i = 0;i < idStrList.Length;i++){
				int temp = int.Parse(idStrList[i]);
				list.Add(temp);
			}
			
		}
		return list;
		
	}
	//根据ID查询具有如下材料的ID
	public static BackpackInfo GetComposeItemId(int id){
		// Dictionary enumeration order is not specified, so when several items use the same
		// material, which one comes back is not fixed.
		foreach(BackpackInfo info in backpackInfo.Values){
			if(info.composeGoodsIdList != null &&info.composeGoodsIdList.Contains(id))
			{
				return info;	
			}	
		}
		Dictionary<int, WarshipEquipInfo> warshipEquipList = WarshipEquipPool.GetWarshipEquipTable();
		foreach(WarshipEquipInfo equipInfo in warshipEquipList.Values){
			if(equipInfo.composeGoodsIdList != null && equipInfo.composeGoodsIdList.Contains(id))
			{
				// Returned through the BackpackInfo return type, so a WarshipEquipInfo is a kind
				// of BackpackInfo.
				return equipInfo;
			}	
		}
		return null;
	}
}
