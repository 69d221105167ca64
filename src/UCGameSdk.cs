/*
 * Calls static methods of the Java class named in SDK_JAVA_CLASS through Unity's Android bridge.
 * callSdkApi logs the call, then invokes the named static method with the given arguments; pay
 * first packs its order fields into one JSON string. getSid reads a string from the same class,
 * and ShowToast calls showToast on the current activity.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// UC 渠道 SDK（Android）的调用封装
/// </summary>
public class UCGameSdk : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.UCGameSdk";

	public static void login(bool enableGameAccount, string gameAccountTitle) {
		callSdkApi("login", enableGameAccount, gameAccountTitle);
	}

	public static void pay(int amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl) {
		JsonData payInfo = new JsonData();
		payInfo["amount"] = amount;
		payInfo["serverId"] = serverId;
		payInfo["roleId"] = roleId;
		payInfo["roleName"] = roleName;
		payInfo["grade"] = grade;
		payInfo["customInfo"] = customInfo;
		payInfo["notifyUrl"] = notifyUrl;
		callSdkApi("pay", payInfo.ToJson());
	}

	public static void destroyFloatButton() {
		callSdkApi("destroyFloatButton");
	}

	public static string getSid() {
		// Each call creates and disposes its own AndroidJavaClass, so nothing is cached between
		// calls.
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			return jc.CallStatic<string>("getSid");
		}
	}

	private static void callSdkApi(string apiName, params object[] args) {
		print("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}

	public static void ShowToast(int code) {
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call("showToast", code);
			}
		}
	}
}
