/*
 * Calls the channel's Android SDK through static methods of one Java class. To pay, it first waits
 * for ChongZhiController to get an order id from the server. It then sends the product name,
 * amount, recharge type and order id to the SDK's pay call as JSON. If no order id comes back, it
 * clears GameManager.IsChongZhi instead.
 */
using LitJson;
using System.Collections;
using UnityEngine;

/// <summary>
/// 朋友玩渠道 SDK（Android）：登录；支付先向服务器申请订单号
/// </summary>
public class PengYouWanGameSDK : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.PengYouWanGameSDK";

	public static void login() {
		callSdkApi("login");
	}

	public static void StartPay(int index, string limitBuyId, string productName, int money, int rechargeType) {
		// The coroutine runs on GameManager because this method is static. An index above 255
		// wraps when cast to byte.
		GameManager.GetInstance().StartCoroutine(StartPurchased((byte)index, limitBuyId, productName, money, rechargeType));
	}

	public static IEnumerator StartPurchased(byte index, string limitBuyId, string productName, int money, int rechargeType) {
		ChongZhiController chongZhiController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController;
		yield return GameManager.GetInstance().StartCoroutine(chongZhiController.StartPurchased(index, limitBuyId));
		if (!string.IsNullOrEmpty(chongZhiController.orderId)) {
			JsonData payInfo = new JsonData();
			payInfo["productName"] = productName;
			payInfo["money"] = money;
			payInfo["productId"] = rechargeType;
			payInfo["orderId"] = chongZhiController.orderId;
			callSdkApi("pay", payInfo.ToJson());
		} else {
			GameManager.IsChongZhi = false;
		}
	}

	private static void callSdkApi(string apiName, params object[] args) {
		print("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			// The using block disposes the Java class handle after every call.
			jc.CallStatic(apiName, args);
		}
	}
}
