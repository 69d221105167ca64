/*
 * Bridges the game to an Android Java class through static calls. Login and invitation are passed
 * straight through. A purchase first runs the recharge controller's coroutine to get an order id
 * from the server, and only then calls the Java "pay" method with the product name, price and that
 * order id. Each call creates and disposes its own AndroidJavaClass.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// EFun 渠道 SDK（Android）：登录、邀请、支付（先向服务器申请订单号）
/// </summary>
public class EFunGameSdk {
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.EFunGameSdk";

	public static void EfunLogin() {
		callSdkApi("login");
	}

	public static void EFun_Invitation() {
		callSdkApi("invitation");
	}

	public static void StartPay(int index, string limitBuyId) {
		// The index is cast to byte, so values above 255 wrap around.
		GameManager.GetInstance().StartCoroutine(StartPurchased((byte)index, limitBuyId));
	}

	public static IEnumerator StartPurchased(byte index, string limitBuyId) {
		ChongZhiController chongZhiController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController;
		yield return GameManager.GetInstance().StartCoroutine(chongZhiController.StartPurchased(index, limitBuyId));
		// A null or empty order id means no order was issued, so no pay call is made and
		// GameManager.IsChongZhi is set back to false.
		if (!string.IsNullOrEmpty(chongZhiController.orderId)) {
			ChongZhiInfo info = RechargePool.GetChongZhiInfo(index);
			callSdkApi("pay", info.productName, info.money.ToString(), chongZhiController.orderId);
		} else {
			GameManager.IsChongZhi = false;
		}
	}

	private static void callSdkApi(string apiName, params object[] args) {
		Debug.Log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
