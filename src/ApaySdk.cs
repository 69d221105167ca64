/*
 * Hands the price, the extra info and a server order number to the Java pay method through Unity's
 * Android bridge, and logs the order first.
 */
using UnityEngine;

/// <summary>
/// 爱贝（IappPay）收银台（Android）：服务器下单后按订单号支付
/// </summary>
public class ApaySdk {
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.ApaySdk";

	public static void pay(int price, string extInfo, string orderNumber) {
		Debug.Log("Unity3D pay calling... order=" + orderNumber);
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic("pay", price, extInfo, orderNumber);
		}
	}
}
