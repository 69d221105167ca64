/*
 * Static wrappers over the 360 SDK's Java class on Android. Every call makes a fresh
 * AndroidJavaClass, calls one static method by name and disposes the class at the end of the using
 * block. Pay details are packed into a single LitJson object and sent as one JSON string.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 360 渠道 SDK（Android）的调用封装
/// </summary>
public class P360GameSdk : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.P360GameSdk";

	public static void login() {
		callSdkApi("login");
	}

	public static void pay(int price, string productName, string productId, string notifyUrl, string appName, string roleName, string roleId, string extInfo) {
		JsonData payInfo = new JsonData();
		// The JSON keys are the names the Java pay method is given.
		payInfo["price"] = price;
		payInfo["productName"] = productName;
		payInfo["productId"] = productId;
		payInfo["notifyUrl"] = notifyUrl;
		payInfo["appName"] = appName;
		payInfo["roleName"] = roleName;
		payInfo["roleId"] = roleId;
		payInfo["extInfo"] = extInfo;
		callSdkApi("pay", payInfo.ToJson());
	}

	/// <summary>
	/// 登录服务器回传的 360 用户信息（id、用户名、昵称）交给 SDK
	/// </summary>
	public static void setQihooUserInfo(string id, string name, string nick) {
		callSdkApi("setQihooUserInfo", id, name, nick);
	}

	public static string getAccessToken() {
		return callSdkString("getAccessToken");
	}

	public static string getNikename() {
		return callSdkString("getNikename");
	}

	private static string callSdkString(string apiName) {
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			// Used for the two SDK calls that return a string: the access token and the nickname.
			return jc.CallStatic<string>(apiName);
		}
	}

	private static void callSdkApi(string apiName, params object[] args) {
		// Logs each SDK call before making it.
		print("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
