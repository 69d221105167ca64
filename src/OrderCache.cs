/*
 * Keeps a single in-memory list of unconfirmed purchases and persists it in PlayerPrefs under
 * "OrderList" plus the player id. LoadOrderList replaces the list from prefs and starts
 * SendAllOrder on GameManager. AddOrderData and RemoveOrderId change the list and save it only
 * while a current player exists. Records are OrderData strings joined by '#', so neither field may
 * contain '#' or '&' if it is to load back intact.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrderCache
{
	private static OrderCache instance;
	private OrderCache ()
	{
	}
	
	public static OrderCache GetInstance ()
	{
		if (instance == null) 
		{
			instance = new OrderCache();
		}
		return instance;
	}
	
	List<OrderData> list = new List<OrderData>();
	/// <summary>
	/// iOS, Android and WP8 use the writable persistent data folder; every other platform points
	/// into StreamingAssets under the data path.
	/// </summary>
	public static string OrderCacheUrl
	{
		get
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				return Application.persistentDataPath + "/Cache/OrderCache.ltjd";
			}else if (Application.platform == RuntimePlatform.Android) {
				return Application.persistentDataPath + "/Cache/OrderCache.ltjd";
			}else if (Application.platform == RuntimePlatform.WP8Player) {
				return Application.persistentDataPath + "/Cache/OrderCache.ltjd";
			}else{
				return Application.dataPath+"/StreamingAssets/Cache/" + "OrderCache.ltjd";
			}
		}
	}
	
	public void LoadOrderList(int playerId)
	{
		// Loading replaces the list, so any order added before this call and not yet saved is
		// dropped.
		string cacheStr = PlayerPrefs.GetString("OrderList"+playerId, string.Empty);
		list = StringToOrderList(cacheStr);
		Debug.Log("LoadOrderList:cacheStr="+cacheStr);
		GameManager.GetInstance().StartCoroutine(SendAllOrder());
	}
	
	public IEnumerator SendAllOrder()
	{
		// Iterates a copy because the list can change, for example through RemoveOrderId, while a
		// send is being awaited.
		List<OrderData> tList = new List<OrderData>();
		for(int i=0;i<list.Count;i++)
		{
			tList.Add(list[i]);
		}
		for(int i=0;i<tList.Count;i++)
		{
			OrderData tData = tList[i];
			
			// Every order becomes the current one on every channel, but only the Android_Sj branch
			// below actually resends it. The chongZhiController property needs a current player.
			PlayerPrefs.SetString("CurOrderId", tData.orderId);
			chongZhiController.orderId = tData.orderId;
			//充服务器
			if(AccountControl.Channel == ChannelType.Android_Sj)
			{
				Debug.Log("SendOrder:index="+tData.index+",orderId="+tData.orderId+",receipt="+tData.receipt);
				string tStoreType = "1";
				if(AccountControl.BranchChannel == StoreType.GOOGLE_PLAY)
				{
					tStoreType = "1";
				}
				else
				{
					tStoreType = "2";
				}
				// Sends run one after another; each is awaited before the next order starts.
				yield return GameManager.GetInstance().StartCoroutine(BravoVel.GetInstance().SendPurchased(tData.index,tData.orderId,tData.receipt));
			}
		}
		yield break;
	}
	
	
	void SaveOrderList(int playerId)
	{
		string cacheStr = OrderListToString(list);
		Debug.Log("SaveOrderList:cacheStr="+cacheStr);
		PlayerPrefs.SetString("OrderList"+playerId, cacheStr);
	}
	
	string OrderListToString(List<OrderData> tList)
	{
		// For example, orders (1, a, x) and (2, b, y) give "1&a&x#2&b&y". An empty list gives an
		// empty string, which StringToOrderList turns back into an empty list.
		string cacheStr = string.Empty;
		for(int i=0;i<tList.Count;i++)
		{
			cacheStr += tList[i].ToString();
			if(i < tList.Count-1)
			{
				cacheStr += "#";
			}
		}
		return cacheStr;
	}
	
	List<OrderData> StringToOrderList(string str)
	{
		List<OrderData> tOrderList = new List<OrderData>();
		if(!string.IsNullOrEmpty(str))
		{
			string[] tStrs = str.Split('#');
			for(int i=0; i<tStrs.Length;i++)
			{
				OrderData tOrder = new OrderData();
				tOrder.SetData(tStrs[i]);
				tOrderList.Add(tOrder);
			}
		}
		return tOrderList;
	}
	
	/// <summary>
	/// Returns the first match, or null. For a missing id, RemoveOrderId then removes nothing,
	/// since List.Remove finds no null element. With duplicate ids, only the first one is removed.
	/// </summary>
	private OrderData GetOrderData(string orderId)
	{
		for(int i=0;i<list.Count;i++)
		{
			if(list[i].orderId.Equals(orderId))
			{
				return list[i];
			}
		}
		return null;
	}
	
	public void AddOrderData(int index, string orderId, string receipt)
	{
		Debug.Log("AddOrderData:index="+index+",orderId="+orderId+",receipt="+receipt);
		OrderData tOrder = new OrderData();
		tOrder.index = index;
		tOrder.orderId = orderId;
		tOrder.receipt = receipt;
		list.Add(tOrder);
		
		if(GameManager.GetInstance().GetPlayer() != null)
		{
			SaveOrderList((int) GameManager.GetInstance().GetPlayer().id);
		}
	}
	
	public void RemoveOrderId(string orderId)
	{
		Debug.Log("RemoveOrderId:orderId="+orderId);
		OrderData tOrder = GetOrderData(orderId);
		list.Remove(tOrder);
		if(GameManager.GetInstance().GetPlayer() != null)
		{
			SaveOrderList((int) GameManager.GetInstance().GetPlayer().id);
		}
	}

	ChongZhiController chongZhiController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler (HandlerType.ChongZhi) as ChongZhiController;
		}
	}
}
