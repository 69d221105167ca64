/*
 * A lazily created singleton that forwards calls to static methods of one Java class through
 * Unity's AndroidJavaClass bridge. Each call opens its own class handle and disposes it when done.
 * Log output marks each forwarded call.
 */
using UnityEngine;

/// <summary>
/// CyreVo 渠道 SDK（Android）的调用封装；登录服务器回传的用户 id / 用户名交给 SDK
/// </summary>
public class CyreVoSDK {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.CyreVoSDK";

	private static CyreVoSDK instance;

	public static CyreVoSDK GetInstance() {
		if (instance == null) {
			instance = new CyreVoSDK();
		}
		return instance;
	}

	public string GetUID() {
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			// A null string from Java is returned as an empty string.
			return jc.CallStatic<string>("getUID") ?? string.Empty;
		}
	}

	public void SetUserId(string userId) {
		callSdkApi("setUserId", userId);
	}

	public void SetUserName(string userName) {
		callSdkApi("setUserName", userName);
	}

	public void Logout() {
		callSdkApi("logout");
	}

	/// <summary>
	/// 开关 Google 推送
	/// </summary>
	public void SetGoogleGcm(bool enable) {
		callSdkApi("setGoogleGcm", enable);
	}

	private static void callSdkApi(string apiName, params object[] args) {
		Debug.Log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			// The arguments go as a params array, so the bool from SetGoogleGcm is boxed into it.
			jc.CallStatic(apiName, args);
		}
	}
}
