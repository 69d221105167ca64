/*
 * Loads online-time reward rows from "Data/onlineReward" into a static id-keyed table and calls
 * addRewardData on each row before storing it; lookups by id return null when the id is absent.
 */
using System.Collections;
using System.Collections.Generic;

public class PersistTimePool : IDatabase
{
	private static Dictionary<int, LineRewardInfo> persistTimePoolTable = new Dictionary<int, LineRewardInfo>();

	public override IEnumerator Read()
	{
		persistTimePoolTable.Clear();
		LineRewardInfo info = new LineRewardInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/onlineReward", true));
		List<object> data = XmlHelper.GetInstance().alList;
		foreach (object obj in data)
		{
			info = (LineRewardInfo)obj;
			// Runs before Add, so every stored row has already had addRewardData applied.
			info.addRewardData();
			persistTimePoolTable.Add(info.id, info);
		}
	}

	public static Dictionary<int, LineRewardInfo> GetPersistTimePoolTable()
	{
		// Returns the live dictionary, so callers see later reloads, and any change they make
		// alters the shared table.
		return persistTimePoolTable;
	}

	public static int GetPersistTimePoolTableCount()
	{
		return persistTimePoolTable.Count;
	}

	public static LineRewardInfo GetlineRewardInfo(int id)
	{
		if (persistTimePoolTable.ContainsKey(id))
		{
			return persistTimePoolTable[id];
		}
		return null;
	}

	public override IEnumerator ReRead()
	{
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}
}
