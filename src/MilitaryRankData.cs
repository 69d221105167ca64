/*
 * Snapshot of the player's military rank state as parsed from the 4902 reply, including the
 * avoid-war options appended in server order.
 */
using UnityEngine;
using System.Collections.Generic;

public class MilitaryRankData {

	public byte militaryRankType;
	public int selfExploit;
	public ushort currentOrders;
	public byte fightCostOrders;
	public int plunderGold;
	public int plunderOil;
	public int plunderIron;
	public int plunderMetals;
	public int plunderParts;
	public int protectSecond;
	
	public byte examineTime;
	public byte flatterTime;
	public byte allyTime;
	public byte rewardTime;
	public byte celebrateTime;
	public byte recommendTime;
	public byte promoteTime;
	public byte pointingTime;
	
	private List<AvoidWarData> avoidWarDataList = new List<AvoidWarData>();
	
	public void AddAvoidWarData(AvoidWarData data)
	{
		avoidWarDataList.Add(data);
	}
	
	public List<AvoidWarData> GetAvoidWarDataList()
	{
		return avoidWarDataList;
	}
	
	/// <summary>
	/// Returns a 0/1 flag, not seconds: 3600 gives 1, while 0 or a negative value gives 0.
	/// </summary>
	public int GetProtectSecond()
	{
		if(protectSecond > 0)
		{
			return 1;
		}
		return 0;
	}
}
