/*
 * Loads harbour entries from XML into a static table keyed by id and answers id lookups, returning
 * null when no entry matches. A lazily created single instance gives callers access. Because the
 * table is static, every instance reads the same data.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine;

//港口列表信息
public class IslandPool : IDatabase
{

	static Dictionary<int,HarbourInfo> tableInfo = new Dictionary<int,HarbourInfo>();
	
	private static IslandPool Instance;
	public static IslandPool GetInstance()
	{
		if(Instance == null)
		{
			Instance = new IslandPool();
		}
		return Instance;
	}
	#region IDatabase 成员
	/// <summary>
    /// 读取信息列表
    /// </summary>
    /// <returns></returns>
    public override IEnumerator Read()
    {	
		tableInfo.Clear();
        HarbourInfo newobj = new HarbourInfo();
	
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newobj,"Data/island",true));
		List<object> datas = XmlHelper.GetInstance().alList;
		for(int i = 0;i < datas.Count;i++)
		{
			newobj = (HarbourInfo)datas[i];
			// A duplicate id makes Add throw ArgumentException and stops the load.
			tableInfo.Add((int)newobj.id, newobj);
		}
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
	#endregion

	//通过id读取 信息
	public HarbourInfo GetInfo(int id)
	{
		if(tableInfo.ContainsKey(id))
		{
			return tableInfo[id];
		}
		return null;
	}
}
