/*
 * Loads trigger-condition rows from "Data/buffTriggerCondition" into a static table keyed by each
 * row's Kind. BuffInfoPool reads this table while it builds each buff's conditions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class BuffTriggerConditionPool : IDatabase
{
	private static Dictionary<int, BuffTriggerConditionInfo> excelTable = new Dictionary<int, BuffTriggerConditionInfo>();

	private static volatile BuffTriggerConditionPool instance = null;

	public override IEnumerator Read() 
	{
		excelTable.Clear();
		yield return GameManager.GetInstance().StartCoroutine(InitBuffTriggerCondition());
	}

	public override IEnumerator ReRead()
	{
		excelTable.Clear();
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

	IEnumerator InitBuffTriggerCondition()
	{
		BuffTriggerConditionInfo newObject = new BuffTriggerConditionInfo();
		yield return GameManager.GetInstance ().StartCoroutine 
			(XmlHelper.GetInstance (). getContentsByFiledName (newObject, "Data/buffTriggerCondition", true));
		List<object> datas = XmlHelper.GetInstance ().alList;
		for (var idx = 0; idx < datas.Count; idx++)
		{
			newObject = (BuffTriggerConditionInfo)datas[idx];
			// Rows are keyed by Kind, so two rows with the same Kind make Add throw.
			excelTable.Add(newObject.Kind, newObject);
		}
	}

	/// <summary>
	/// The argument is matched against Kind. The method returns null when no row has it.
	/// </summary>
	public static BuffTriggerConditionInfo GetInfo(int buffId)
	{
		if (excelTable.ContainsKey(buffId))
		{
			return excelTable[buffId];
		}
		return null;
	}
}
