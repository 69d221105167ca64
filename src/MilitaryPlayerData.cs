/*
 * Holds one player's row in an enemy list or ranking list as filled from server messages, with
 * derived checks for rank info, protection and whether the row is a real player.
 */
using UnityEngine;

public class MilitaryPlayerData  {

	public int playerRanking;
	public int playerId;
	public string playerName;
	public byte playerIcon;
	public byte playerLv;
	public int fightPower;
	public int currentExploit;
	public int canGetExploit;
	public string unionName;
	public byte protectedSign;
	public byte canGetExploitPro;
	public byte militaryRank = 1;
	
	public MilitaryRankInfo militaryRankInfo
	{
		get
		{
			return MilitaryRankPool.GetMilitaryRankInfo(militaryRank);
		}
	}
	
	/// <summary>
	/// Only a sign of exactly 1 counts as protected; any other byte value does not.
	/// </summary>
	public bool IsProtected
	{
		get
		{
			if(protectedSign == 1)
			{
				return true;
			}
			return false;
		}
	}
	
	public bool IsPlayer
	{
		get
		{
			if(playerId > 0)
			{
				return true;
			}
			return false;
		}
	}
}
