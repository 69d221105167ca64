/*
 * Loads mine building rows from the "Data/mineBuilding" XML into a static id-keyed table. Each
 * row's '$'-separated upgrade requirement strings become integer lists of needed building ids and
 * needed levels. Read must finish before GetInfo or GetMaxInfo is called. GetMaxInfo scans every
 * row that shares a building's type to find the highest-level one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinePool : IDatabase
{
	private static MinePool Instance;

	private static Dictionary<int, MineInfo> tableInfo = new Dictionary<int, MineInfo>();

	public static MinePool GetInstance()
	{
		if (Instance == null)
		{
			Instance = new MinePool();
		}
		return Instance;
	}

	public override IEnumerator Read()
	{
		tableInfo.Clear();
		MineInfo newobj = new MineInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newobj, "Data/mineBuilding", true));
		// alList is read only after the yielded coroutine finishes, because the helper fills it
		// during that load.
		List<object> datas = XmlHelper.GetInstance().alList;
		foreach (object obj in datas)
		{
			newobj = (MineInfo)obj;
			// Both lists are filled together, and only when both strings exist, so ids and levels
			// stay index-aligned.
			if (newobj.upLevelNeedTypeIds != null && newobj.upLevelNeedLevels != null)
			{
				newobj.NeedBuildingIDs = GetIntFromString(newobj.upLevelNeedTypeIds);
				newobj.NeedBuildingLv = GetIntFromString(newobj.upLevelNeedLevels);
			}
			// A duplicate id in the XML makes Add throw, which stops the load.
			tableInfo.Add(newobj.id, newobj);
		}
		yield break;
	}

	public override IEnumerator ReRead()
	{
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

	public MineInfo GetInfo(int id)
	{
		if (tableInfo.ContainsKey(id))
		{
			return tableInfo[id];
		}
		Debug.LogError("Can't find info with id" + id);
		return null;
	}

	public MineInfo GetMaxInfo(int id)
	{
		MineInfo info = GetInfo(id);
		MineInfo result = info;
		foreach (MineInfo value in tableInfo.Values)
		{
			if (value.type == info.type)
			{
				// Ties keep the earlier pick; for rows of one type at levels 1, 3 and 2, the level
				// 3 row is returned.
				result = ((result.level < value.level) ? value : result);
			}
		}
		return result;
	}

	public List<int> GetIntFromString(string str)
	{
		List<int> list = new List<int>();
		// "4$2" gives [4, 2]; any piece that is not an integer makes int.Parse throw.
		string[] array = str.Split('$');
		for (int i = 0; i < array.Length; i++)
		{
			int item = int.Parse(array[i]);
			list.Add(item);
		}
		return list;
	}
}
