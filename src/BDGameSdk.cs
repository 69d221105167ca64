/*
 * Calls static methods on one Android Java class for the channel SDK. Login, exit and the sid and
 * token getters are called by name, while pay packs its arguments into JSON first. Each call
 * creates and disposes its own AndroidJavaClass.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 百度渠道 SDK（Android）的调用封装
/// </summary>
public class BDGameSdk : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.BDGameSdk";

	public static void login() {
		callSdkApi("login");
	}

	public static void pay(bool isMonthCard, string productName, int price, int count, string extInfo) {
		JsonData payInfo = new JsonData();
		payInfo["monthCard"] = isMonthCard;
		payInfo["productName"] = productName;
		payInfo["price"] = price;
		payInfo["count"] = count;
		payInfo["extInfo"] = extInfo;
		// The whole payment is passed to the Java pay method as a single JSON string argument.
		callSdkApi("pay", payInfo.ToJson());
	}

	public static void exitSDK() {
		callSdkApi("exitSDK");
	}

	public static string getSid() {
		return callSdkString("getSid");
	}

	public static string getAccessToken() {
		return callSdkString("getAccessToken");
	}

	private static string callSdkString(string apiName) {
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			return jc.CallStatic<string>(apiName);
		}
	}

	private static void callSdkApi(string apiName, params object[] args) {
		// Each call is logged before it is made.
		print("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
