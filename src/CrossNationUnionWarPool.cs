/*
 * Keeps static lookup tables keyed by island level or mission id. A coroutine loads the
 * island-level XML through XmlHelper and copies the parsed rows into the island table. Lookups
 * return null when a key is absent.
 */
using System.Collections;
using System.Collections.Generic;

public class CrossNationUnionWarPool : IDatabase
{
	private static Dictionary<int, CrossNationIslandInfo> crossNationIslandTable = new Dictionary<int, CrossNationIslandInfo>();
	private static Dictionary<ushort, CrossNationUnionWarMissionInfo> crossNationMissionTable = new Dictionary<ushort, CrossNationUnionWarMissionInfo>();
	
	public override IEnumerator Read() 
	{
		// Clearing first lets a reload replace every entry, but lookups return null until the new
		// rows are added.
		crossNationIslandTable.Clear();
		crossNationMissionTable.Clear();
		CrossNationIslandInfo crossNationIslandInfo = new CrossNationIslandInfo();
		// The rows are read afterward from XmlHelper's shared alList, so this parse must finish
		// first.
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(crossNationIslandInfo, "Data/lianmengIslandLvUp", true));
		List<object> data = XmlHelper.GetInstance().alList;
		foreach (object obj in data) {
			crossNationIslandInfo = (CrossNationIslandInfo)obj;
			// Add throws on a duplicate level, which ends the coroutine partway through.
			crossNationIslandTable.Add((int)crossNationIslandInfo.level, crossNationIslandInfo);
		}
	}
	public override IEnumerator ReRead(){
		// Read runs as its own coroutine and this waits for it, so a caller yielding on ReRead
		// waits for the reload.
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}
	/// <summary>
	/// 通过联盟岛的等级，获得该等级联盟信息。
	/// </summary>
	public static CrossNationIslandInfo GetCrossNationIslandInfo(int unionIslandLv){
		if (crossNationIslandTable.ContainsKey(unionIslandLv)) {
			return crossNationIslandTable[unionIslandLv];
		}
		return null;
	}
	public static CrossNationUnionWarMissionInfo GetCrossNationMissionTable(ushort id){
		if (crossNationMissionTable.ContainsKey(id)) {
			return crossNationMissionTable[id];
		}
		return null;
	}
}
