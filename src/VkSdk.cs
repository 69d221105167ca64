/*
 * Wraps static calls into the VK Android Java class. Each call opens an AndroidJavaClass handle,
 * invokes the named static method and disposes the handle. Results of the asynchronous calls
 * arrive later through VkCallbackMessage, which also clears isInLogin.
 */
using UnityEngine;

/// <summary>
/// VK SDK（Android）的调用封装；结果以 JSON 回调到 VkCallbackMessage
/// </summary>
public class VkSdk {
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.VkSdk";

	public static bool isInLogin = false;

	public static void login() {
		// isInLogin stays true until a login or logout callback arrives, or until LoginOut is
		// called.
		isInLogin = true;
		callSdkApi("Login");
	}

	public static void LoginOut() {
		isInLogin = false;
		callSdkApi("Logout");
	}

	public static void Bangding() {
		callSdkApi("Bangding");
	}

	/// <summary>
	/// 请求可邀请的好友列表，结果回调 InviteFriendList
	/// </summary>
	public static void GetInviteList() {
		callSdkApi("GetInviteList");
	}

	public static void Share(string title, string des) {
		callSdkApi("Share", title, des);
	}

	public static void Invite(int id, string type) {
		callSdkApi("Invite", id, type);
	}

	public static string getAccessToken() {
		return callSdkString("getAccessToken");
	}

	public static string GetUserId() {
		return callSdkString("getUserId");
	}

	private static string callSdkString(string apiName) {
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			return jc.CallStatic<string>(apiName);
		}
	}

	private static void callSdkApi(string apiName, params object[] args) {
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			// Arguments are passed in order, so Share and Invite must match the Java method
			// signatures.
			jc.CallStatic(apiName, args);
		}
	}

	private static void log(string msg) {
		Debug.Log(msg);
	}
}
