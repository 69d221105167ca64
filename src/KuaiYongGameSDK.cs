/*
 * Forwards login and payment calls to a static Android Java class. pay packs its fourteen
 * arguments into a LitJson object and sends them as one JSON string, and callSdkApi calls the
 * named static Java method with whatever arguments it is given.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 快用渠道 SDK（Android）的调用封装；结果以 JSON 回调到 KuaiYongCallbackController
/// </summary>
public class KuaiYongGameSDK : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.KuaiYongGameSDK";

	public static void login() {
		callSdkApi("login");
	}

	public static void pay(string subject, string productId, string body, int price, string serverId, string userId, string roleId, string roleName, string roleLevel, string diamond, string vip, string partyName, string serverName, string extInfo) {
		JsonData payInfo = new JsonData();
		payInfo["subject"] = subject;
		payInfo["productId"] = productId;
		payInfo["body"] = body;
		// price goes in as a number, while every other field is a string.
		payInfo["price"] = price;
		payInfo["serverId"] = serverId;
		payInfo["userId"] = userId;
		payInfo["roleId"] = roleId;
		payInfo["roleName"] = roleName;
		payInfo["roleLevel"] = roleLevel;
		payInfo["diamond"] = diamond;
		payInfo["vip"] = vip;
		payInfo["partyName"] = partyName;
		payInfo["serverName"] = serverName;
		payInfo["extInfo"] = extInfo;
		callSdkApi("pay", payInfo.ToJson());
	}

	private static void callSdkApi(string apiName, params object[] args) {
		print("Unity3D " + apiName + " calling...");
		// The using block disposes the Java class handle right after each call, so no handle is
		// kept between calls.
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
