/*
 * Loads buff rows from the "Data/buff" XML table into a static table keyed by buff id. Each row's
 * delimited effect strings are expanded into per-group effect lists, and its comma-separated
 * condition ids become condition objects. Read and ReRead run the load as coroutines on the
 * GameManager, and GetInfo serves lookups afterwards. Conditions are looked up in
 * BuffTriggerConditionPool, so that pool must be loaded before this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class BuffInfoPool : IDatabase
{
	private static Dictionary<int, BuffInfo> excelTable = new Dictionary<int, BuffInfo>();
	
	private static BuffInfoPool instance = null;
		
	public override IEnumerator Read() 
	{
		yield return GameManager.GetInstance().StartCoroutine(InitBuff());
	}
	
	public override IEnumerator ReRead()
	{
		excelTable.Clear();
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

	IEnumerator InitBuff()
	{
		excelTable.Clear();
		BuffInfo newObject = new BuffInfo();
		// The helper's alList is read right after this coroutine ends, so at that point it holds
		// this table's parsed rows.
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObject, "Data/buff", true));
		List<object> datas = XmlHelper.GetInstance().alList;
		for (var idx = 0; idx < datas.Count; idx++)
		{
			newObject = (BuffInfo)datas[idx];
			//可能存在多组BUFF效果所以根据效果数组解析
			string[] effectPropertyValueGroup = newObject.effectPropertyValue.Split(';');
			string[] effectPropertyPercentGroup = newObject.effectPropertyPercent.Split(';');
			string[] effectPropertyIdList = newObject.effectPropertyId.Split('$');
			// Groups are split by ';' and items by '$'. For example, value "10$20;30$40" with
			// percent "5$5" gives 2 groups.
			int groupCount = Mathf.Max(effectPropertyValueGroup.Length, effectPropertyPercentGroup.Length);
			for (int i = 0; i < groupCount; i++) 
			{
				// When one side has fewer groups, it falls back to its first group, so in the
				// example above group 1 reuses percent "5$5".
				int index1 = i < effectPropertyValueGroup.Length ? i : 0;
				int index2 = i < effectPropertyPercentGroup.Length ? i : 0;
				string[] effectPropertyValue = effectPropertyValueGroup[index1].Split('$');
				string[] effectPropertyPercentList = effectPropertyPercentGroup[index2].Split('$');

				List<BuffEffectInfo> buffEffectInfoList = new List<BuffEffectInfo>();
				// All groups share one id list, and index j lines up id, percent and value.
				for (int j = 0; j < effectPropertyIdList.Length; j++)
				{
					BuffEffectInfo buffEffectInfo = new BuffEffectInfo ();
					// An empty id, such as one left by a trailing '$', skips the entry. A missing
					// percent or value keeps the field's default, and non-numeric text makes
					// int.Parse throw.
					if (effectPropertyIdList.Length > j && !effectPropertyIdList [j].Equals (string.Empty)) {
						buffEffectInfo.effectPropertyId = int.Parse (effectPropertyIdList [j]);
					} else {
						continue;
					}
					if (effectPropertyPercentList.Length > j && !effectPropertyPercentList [j].Equals (string.Empty)) {
						buffEffectInfo.effectPropertyPercent = int.Parse (effectPropertyPercentList [j]);
					}
					if (effectPropertyValue.Length > j && !effectPropertyValue [j].Equals (string.Empty)) {
						buffEffectInfo.effectPropertyValue = int.Parse (effectPropertyValue [j]);
					}
					buffEffectInfoList.Add (buffEffectInfo);
				}
				newObject.AddBuffEffectInfoTable((byte)i, buffEffectInfoList);
			}

			//触发条件解析
			string[] effectiveConditions = newObject.effectiveConditions.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
			for (var j = 0; j < effectiveConditions.Length; j++)
			{
				BuffTriggerConditionInfo buffTriggerConditionInfo = BuffTriggerConditionPool.GetInfo(int.Parse(effectiveConditions[j]));
				ICondition condition = ConditionFactory.CreateCondition(buffTriggerConditionInfo.Kind);
				newObject.AddCondition(condition, buffTriggerConditionInfo);
			}
			// A duplicate id makes Dictionary.Add throw, which stops the rest of the load.
			excelTable.Add(newObject.id, newObject);
		}
	}
	
	/// <summary>
	/// Returns null for an unknown id.
	/// </summary>
	public static BuffInfo GetInfo(int buffId)
	{
		if (excelTable.ContainsKey(buffId))
		{
			return excelTable[buffId];
		}
		return null;
	}
}
