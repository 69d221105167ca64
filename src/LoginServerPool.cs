/*
 * Static table of login servers keyed by id, shared by every instance. Read parses
 * "Data/LoginServer" through XmlHelper on the ChosePlatformController coroutine, so that
 * controller must exist first. The static lookups then serve the picker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 登陆服池
/// </summary>
public class LoginServerPool : IDatabase {

	/// <summary>
	/// 信息表
	/// </summary>
	private static Dictionary<int, LoginServerInfo> infoTable = new Dictionary<int, LoginServerInfo>();
	
	/// <summary>
	/// 初始化表
	/// </summary>
	/// <returns>The read.</returns>
	public override IEnumerator Read()
	{
		LoginServerInfo info = new LoginServerInfo ();
		yield return ChosePlatformController.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/LoginServer", false));
		List<object> listInfo = XmlHelper.GetInstance().alList;
		foreach(object item in listInfo)
		{			
			info = (LoginServerInfo)item;
			// Dictionary.Add throws on a repeated id, so duplicate rows, or a second Read without
			// clearing, stop the load.
			infoTable.Add(info.id, info);
		}
	}
	/// <summary>
	/// 重读
	/// </summary>
	/// <returns>The re read.</returns>
	public override IEnumerator ReRead()
	{
		infoTable.Clear();
		// The new read is awaited, so the table is filled again when ReRead finishes.
		yield return ChosePlatformController.GetInstance().StartCoroutine(Read());
		yield break;
	}
	/// <summary>
	/// 获取当前表信息
	/// </summary>
	/// <returns>The login server info.</returns>
	/// <param name="id">Identifier.</param>
	public static LoginServerInfo GetLoginServerInfo(int id)
	{
		if(infoTable.ContainsKey(id))
		{
			return infoTable[id];
		}
		return null;
	}
	/// <summary>
	/// Gets the info list.
	/// </summary>
	/// <returns>The info list.</returns>
	public static List<LoginServerInfo> GetInfoList()
	{
		// Returns a new list on each call, in the dictionary's enumeration order.
		List<LoginServerInfo> infoList = new List<LoginServerInfo>();
		foreach(LoginServerInfo item in infoTable.Values)
		{
			infoList.Add(item);
		}
		return infoList;
	}
}
