/*
 * Handles the payment SDK's JSON callback through a lazily created singleton. Only callbacks of
 * type Pay are acted on. A non-zero code shows a tip, while success stores the price and passes
 * the purchase, its signature and the product id to ChongZhiController.EndPurchased_Russ on a
 * GameManager coroutine.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 俄服 Google Play 支付回调：成功时把购买凭据交给服务器验证（ChongZhiController.EndPurchased_Russ）
/// </summary>
public class RussPayCallMessage
{
	private static RussPayCallMessage instance;

	/// <summary>
	/// 最近一次购买的实际价格，服务器确认后上报 AppFlyer
	/// </summary>
	public static string PurchasePrice = string.Empty;

	public static RussPayCallMessage GetInstance()
	{
		if (instance == null)
		{
			instance = new RussPayCallMessage();
		}
		return instance;
	}

	public void OnGameSdkCallback(string jsonstr)
	{
		Debug.Log("RussPayCallMessage: jsonstr=" + jsonstr);
		JsonData jd = JsonMapper.ToObject(jsonstr);
		if ((string)jd["callbackType"] != "Pay")
		{
			return;
		}
		// The charging flag is cleared for every Pay result, whether it succeeded or failed.
		GameManager.IsChongZhi = false;
		if ((int)jd["code"] != 0)
		{
			TipManager.GetInstance().ShowTip(41025);
			return;
		}
		JsonData data = jd["data"];
		string purchase = (string)data["purchase"];
		PurchasePrice = (string)data["price"];
		// purchase is itself a JSON string, so it is parsed a second time to read productId.
		string productId = (string)JsonMapper.ToObject(purchase)["productId"];
		WWWForm form = new WWWForm();
		form.AddField("purchase", purchase);
		form.AddField("signature", (string)data["signature"]);
		ChongZhiController chongZhiController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController;
		GameManager.GetInstance().StartCoroutine(chongZhiController.EndPurchased_Russ(form, productId));
	}
}
