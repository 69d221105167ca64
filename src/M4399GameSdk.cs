/*
 * Wraps the Android channel SDK: login and pay forward to static methods of one Java class, pay
 * sending money, extra info and description as one JSON string.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 4399 渠道 SDK（Android）的调用封装
/// </summary>
public class M4399GameSdk : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.M4399GameSdk";

	public static void login() {
		callSdkApi("login");
	}

	public static void pay(int money, string extInfo, string productDes) {
		JsonData payInfo = new JsonData();
		payInfo["money"] = money;
		payInfo["extInfo"] = extInfo;
		payInfo["productDes"] = productDes;
		callSdkApi("pay", payInfo.ToJson());
	}

	private static void callSdkApi(string apiName, params object[] args) {
		print("Unity3D " + apiName + " calling...");
		// The Java class handle is disposed after each call; AndroidJavaClass works only on
		// Android.
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
