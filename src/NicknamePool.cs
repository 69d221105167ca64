/*
 * Loads nickname rows from "Data/nickname" into an id-keyed table and an ordered list, then builds
 * random names by drawing ids from fixed ranges and looking them up. Random.Range with integer
 * arguments excludes its upper bound, so RandomFamilyName draws from 1 to 350 and RandomFirstName
 * from 10001 to 10047.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NicknamePool : IDatabase
{
	private const int familyNameStart = 1;

	private const int familyNameEnd = 351;

	private const int firstNameStart = 10001;

	private const int firstNameEnd = 10048;

	private const int SecondNameStart = 10000;

	private const int FamilyNameStart = 0;

	private const int FamilyNameEnd = 300;

	private static Dictionary<int, NicknameInfo> nicknameTable = new Dictionary<int, NicknameInfo>();

	/// <summary>
	/// Keeps XML order, so its last entry supplies the upper bound for GetSecondName.
	/// </summary>
	private static List<NicknameInfo> nicknameList = new List<NicknameInfo>();

	public override IEnumerator Read()
	{
		nicknameTable.Clear();
		nicknameList.Clear();
		NicknameInfo nicknameInfo = new NicknameInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(nicknameInfo, "Data/nickname", true));
		List<object> data = XmlHelper.GetInstance().alList;
		foreach (object obj in data)
		{
			nicknameInfo = (NicknameInfo)obj;
			// A duplicate id makes Add throw before the list is filled.
			nicknameTable.Add(nicknameInfo.id, nicknameInfo);
		}
		for (int i = 0; i < data.Count; i++)
		{
			nicknameInfo = (NicknameInfo)data[i];
			nicknameList.Add(nicknameInfo);
		}
	}

	public override IEnumerator ReRead()
	{
		nicknameTable.Clear();
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

	public static NicknameInfo GetNicknameInfo(ushort id)
	{
		if (nicknameTable.ContainsKey(id))
		{
			return nicknameTable[id];
		}
		return null;
	}

	public static string RandomFamilyName()
	{
		int num = Random.Range(1, 351);
		// An id missing from the table gives an empty string instead of a name.
		if (nicknameTable.ContainsKey((ushort)num))
		{
			return nicknameTable[(ushort)num].txt;
		}
		return string.Empty;
	}

	public static string RandomFirstName()
	{
		int num = Random.Range(10001, 10048);
		if (nicknameTable.ContainsKey((ushort)num))
		{
			return nicknameTable[(ushort)num].txt;
		}
		return string.Empty;
	}

	public static string GetSecondName()
	{
		// Draws from 10000 up to, but not including, the id of the last listed row, and retries
		// while the drawn id is absent, at most 100 more tries.
		int num = Random.Range(10000, nicknameList[nicknameList.Count - 1].id);
		int num2 = 0;
		while (!nicknameTable.ContainsKey(num))
		{
			num = Random.Range(10000, nicknameList[nicknameList.Count - 1].id);
			if (++num2 >= 100)
			{
				break;
			}
		}
		return nicknameTable[num].txt;
	}

	public static string GetFirstName()
	{
		int num;
		// Draws ids from 0 to 299 and repeats until one exists in the table.
		for (num = Random.Range(0, 300); !nicknameTable.ContainsKey(num); num = Random.Range(0, 300))
		{
		}
		return nicknameTable[num].txt;
	}
}
