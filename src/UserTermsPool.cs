/*
 * Keeps user-terms entries in a static dictionary keyed by id: Read fills it from the XML helper's
 * parsed list, GetInfo looks entries up, and ReRead restarts Read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 说明：条款
/// </summary>
public class UserTermsPool : IDatabase
{
	//================属性====================
	/// <summary>
	/// 当前表的数据
	/// </summary>
	static Dictionary<int, UserTermsInfo> tabelData = new Dictionary<int, UserTermsInfo>();
	//================方法====================
	public UserTermsPool()
	{
	}

	public override IEnumerator Read()
	{
		// Clearing first lets a repeat Read refill the table without duplicate-key errors.
		tabelData.Clear();
		UserTermsInfo info = new UserTermsInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/RootDataLanguage", true));
		// alList holds the parsed rows only once the yield above finishes.
		List<object> list = XmlHelper.GetInstance().alList;
		foreach (object item in list)
		{
			info = (UserTermsInfo)item;
			// Add throws if two rows share an id.
			tabelData.Add(info.id, info);
		}

	}

	/// <summary>
	/// 根据id 获得消息
	/// </summary>
	public static UserTermsInfo GetInfo(int id)
	{
		if (tabelData.ContainsKey(id))
		{
			return tabelData[id];
		}

		// Unknown ids give null, so callers must check.
		return null;
	}

	public override IEnumerator ReRead()
	{
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

}
