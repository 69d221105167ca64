/*
 * Reports a purchase's currency and price to a Java trackPurchase method through Unity's Android
 * bridge; a null or empty price is dropped without any call.
 */
using UnityEngine;

/// <summary>
/// AppsFlyer 统计（Android）：上报服务器确认到账的充值
/// </summary>
public class AppFlyerSdk {
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.AppFlyerSdk";

	public static void Pay(string currency, string price) {
		if (string.IsNullOrEmpty(price)) {
			return;
		}
		Debug.Log("Unity3D trackPurchase calling... " + price + " " + currency);
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic("trackPurchase", currency, price);
		}
	}
}
