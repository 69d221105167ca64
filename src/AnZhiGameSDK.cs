/*
 * Forwards login and payment to a static Java class through Unity's Android bridge; pay packs
 * money, product name and extra info into one JSON string.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 安智渠道 SDK（Android）的调用封装
/// </summary>
public class AnZhiGameSDK : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.AnZhiGameSDK";

	public static void login() {
		callSdkApi("login");
	}

	public static void pay(string money, string productName, string extInfo) {
		JsonData payInfo = new JsonData();
		payInfo["money"] = money;
		payInfo["productName"] = productName;
		payInfo["extInfo"] = extInfo;
		callSdkApi("pay", payInfo.ToJson());
	}

	private static void callSdkApi(string apiName, params object[] args) {
		print("Unity3D " + apiName + " calling...");
		// Each call creates a new AndroidJavaClass and disposes it once the static call returns.
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
