/*
 * Starts a purchase in two steps on GameManager coroutines. StartPurchased waits for
 * ChongZhiController to obtain an order id, then calls the Java Pay method with the index and that
 * id. Without an order id, the charging flag is cleared and the SDK is never called.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 俄服 Google Play 支付（Android）：先向服务器申请订单号，再交给支付 SDK；结果回调到 RussPayCallMessage
/// </summary>
public class RussPaySdk {
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.RussPaySdk";

	public static void StartPay(int index, string limitBuyId) {
		// The int index is cast to byte, so values above 255 wrap; for example, 256 becomes 0.
		GameManager.GetInstance().StartCoroutine(StartPurchased((byte)index, limitBuyId));
	}

	public static IEnumerator StartPurchased(byte index, string limitBuyId) {
		yield return GameManager.GetInstance().StartCoroutine(chongZhiController.StartPurchased(index, limitBuyId));
		if (!string.IsNullOrEmpty(chongZhiController.orderId)) {
			callSdkApi("Pay", (int)index, chongZhiController.orderId);
		} else {
			GameManager.IsChongZhi = false;
		}
	}

	/// <summary>
	/// 服务器确认到账后消耗商品
	/// </summary>
	public static void Consume(string productId) {
		callSdkApi("Consume", productId);
	}

	public static ChongZhiController chongZhiController {
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController; }
	}

	private static void callSdkApi(string apiName, params object[] args) {
		Debug.Log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
