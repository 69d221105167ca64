/*
 * Forwards login, payment, float-button and exit calls to a static Android Java class. Only pay
 * builds a JSON string; exitSDK passes role name and level as two separate arguments.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 酷狗渠道 SDK（Android）的调用封装；结果以 JSON 回调到 KugouCallbackMessage
/// </summary>
public class KugouSdk : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.KugouGameSdk";

	public static void login() {
		callSdkApi("login");
	}

	public static void pay(int money, int serverId, string externStr) {
		JsonData payInfo = new JsonData();
		payInfo["money"] = money;
		payInfo["serverId"] = serverId;
		// The JSON key is "extern" although the parameter is externStr.
		payInfo["extern"] = externStr;
		callSdkApi("pay", payInfo.ToJson());
	}

	public static void createFloatButton() {
		callSdkApi("createFloatButton");
	}

	public static void destroyFloatButton() {
		callSdkApi("destroyFloatButton");
	}

	public static void exitSDK(string roleName, int roleLevel) {
		callSdkApi("exitSDK", roleName, roleLevel);
	}

	private static void callSdkApi(string apiName, params object[] args) {
		print("Unity3D " + apiName + " calling...");
		// Each call opens and disposes its own Java class handle.
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
