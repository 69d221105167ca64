/*
 * Builds two static tables from XML. The first holds missions keyed by id, with their currency and
 * item reward strings parsed into Currency and RewardData lists. The second holds daily mission
 * reward tiers keyed by player level, each with green, blue and purple currency lists. Both loads
 * run one after the other inside Read, so the tables are complete only when the whole coroutine
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionPool : IDatabase
{
	private static Dictionary<int, MissionInfo> TableInfo = new Dictionary<int, MissionInfo>();

	private static Dictionary<int, MissionRewardInfo> RewardTableInfo = new Dictionary<int, MissionRewardInfo>();

	public override IEnumerator Read()
	{
		RewardTableInfo.Clear();
		TableInfo.Clear();
		MissionInfo newObj = new MissionInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/mission", true));
		List<object> datas = XmlHelper.GetInstance().alList;
		foreach (object obj in datas)
		{
			newObj = (MissionInfo)obj;
			if (newObj.awardCurrencys != null && !newObj.awardCurrencys.Equals(string.Empty))
			{
				// Entries look like "type$amount" joined by ';', so "1$100;;2$5" yields two
				// currencies and skips the empty piece.
				string[] arrStr = newObj.awardCurrencys.Split(';');
				for (int i = 0; i < arrStr.Length; i++)
				{
					if (arrStr[i] != null && !arrStr[i].Equals(string.Empty))
					{
						Currency currency = new Currency();
						string[] currencyStr = arrStr[i].Split('$');
						currency.type = (Currency.CURRENCY_TYPE)(byte)int.Parse(currencyStr[0]);
						currency.restAmount = int.Parse(currencyStr[1]);
						newObj.awardCurrencyList.Add(currency);
						// Each currency is also recorded as a RewardData with rewardType 1 and the
						// currency type as rewardId, so rewardDataList holds currencies first and
						// goods after them.
						RewardData data = new RewardData();
						data.rewardType = 1;
						data.rewardId = (byte)currency.type;
						data.rewardCount = currency.restAmount;
						newObj.rewardDataList.Add(data);
					}
				}
			}
			if (newObj.awardGoods != null && !newObj.awardGoods.Equals(string.Empty))
			{
				string[] arrStr2 = newObj.awardGoods.Split(';');
				for (int j = 0; j < arrStr2.Length; j++)
				{
					if (arrStr2[j] != null && !arrStr2[j].Equals(string.Empty))
					{
						// Each goods piece needs three '$' fields (type, id and count); with
						// fewer, the index access throws.
						string[] goodsStr = arrStr2[j].Split('$');
						RewardData data2 = new RewardData();
						data2.rewardType = (byte)int.Parse(goodsStr[0]);
						data2.rewardId = (ushort)int.Parse(goodsStr[1]);
						data2.rewardCount = int.Parse(goodsStr[2]);
						// rewardData ends up holding only the last goods entry parsed, while
						// rewardDataList keeps all of them.
						newObj.rewardData = data2;
						newObj.rewardDataList.Add(data2);
					}
				}
			}
			TableInfo.Add(newObj.id, newObj);
		}
		MissionRewardInfo rewardInfo = new MissionRewardInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(rewardInfo, "Data/dayMissionReward", true));
		// alList now holds the reward rows, replacing the mission rows consumed above.
		List<object> ReDatas = XmlHelper.GetInstance().alList;
		foreach (object Reobj in ReDatas)
		{
			rewardInfo = (MissionRewardInfo)Reobj;
			rewardInfo.GreenAwardCurrencyList = GetCurrencyList(rewardInfo.green);
			rewardInfo.BlueAwardCurrencyList = GetCurrencyList(rewardInfo.blue);
			rewardInfo.PurpleAwardCurrencyList = GetCurrencyList(rewardInfo.purple);
			// Player levels must be unique, or Add throws.
			RewardTableInfo.Add(rewardInfo.playerLv, rewardInfo);
		}
	}

	public override IEnumerator ReRead()
	{
		if (TableInfo != null)
		{
			TableInfo.Clear();
			RewardTableInfo.Clear();
		}
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

	public static MissionInfo GetInfo(int id)
	{
		if (TableInfo.ContainsKey(id))
		{
			return TableInfo[id];
		}
		Debug.LogError("can't find missionID+" + id);
		return null;
	}

	public static MissionRewardInfo GetRewardInfo(int quality)
	{
		Player player = GameManager.GetInstance().GetPlayer();
		// The tier is chosen by the current player's level; a level with no row throws
		// KeyNotFoundException.
		return RewardTableInfo[player.level];
	}

	public List<Currency> GetCurrencyList(string str)
	{
		List<Currency> list = new List<Currency>();
		// Uses the same format as mission currencies: "3$20;" returns one Currency of type 3 with
		// amount 20.
		string[] array = str.Split(';');
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] != null && !array[i].Equals(string.Empty))
			{
				Currency currency = new Currency();
				string[] array2 = array[i].Split('$');
				currency.type = (Currency.CURRENCY_TYPE)(byte)int.Parse(array2[0]);
				currency.restAmount = int.Parse(array2[1]);
				list.Add(currency);
			}
		}
		return list;
	}
}
