/*
 * Table row describing a ship soul type. SetNeedItemList turns the '$'-separated needItemIds text
 * into the needItemIdLists array used for upgrade costs.
 */
using UnityEngine;

public class WarShipSoulInfo 
{
	public const int MaxWarShipSoul = 30;
	
	public int id;
	public string name;
	public string icon;
	public string describe;
	public FightPropertyType addPropertyType;
	public int basePropertyNum;
	public int addPropertyNum;
	public int needSoldersNum;
	public string needItemIds;
	public int[] needItemIdLists;
	public int needItemNums;//一组

	public void SetNeedItemList()
	{
		if(!string.IsNullOrEmpty(needItemIds))
		{
			// Example: "5$7" becomes {5, 7}. An empty or null string leaves the array as it was,
			// and a non-numeric part makes int.Parse throw.
			string[] itemList = needItemIds.Split('$');
			needItemIdLists = new int[itemList.Length];
			for(int i=0;i<itemList.Length;i++)
			{
				needItemIdLists[i] = int.Parse(itemList[i]);
			}
		}
	}
}
