/*
 * Static wrappers that call same-named static methods on an Android Java class, creating and
 * disposing an AndroidJavaClass for each call. The string getters return the Java result directly.
 * isInLogin is set by login and cleared both by LoginOut and by FaceBookCallbackMessage when a
 * login or logout result arrives. ShareApp is a coroutine and has to be started with
 * StartCoroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// FaceBook SDK（Android）的调用封装；结果以 JSON 回调到 FaceBookCallbackMessage
/// </summary>
public class FaceBookSdk {
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.FaceBookSdk";

	/// <summary>
	/// 登录请求已发出、回调尚未到达
	/// </summary>
	public static bool isInLogin = false;

	public static void initSDK() {
		callSdkApi("initSDK");
	}

	public static void login() {
		isInLogin = true;
		// The method name strings differ in case, such as "Login" and "getAccessToken", and must
		// match the Java side exactly.
		callSdkApi("Login");
	}

	public static void LoginOut() {
		isInLogin = false;
		callSdkApi("Logout");
	}

	public static void Bangding() {
		callSdkApi("Bangding");
	}

	public static void Invite() {
		callSdkApi("Invite");
	}

	/// <summary>
	/// 截取当前画面后分享
	/// </summary>
	public static IEnumerator ShareApp(string title, string des) {
		// Waiting for the end of the frame means the current frame has finished rendering before
		// the share call runs.
		yield return new WaitForEndOfFrame();
		callSdkApi("ShareApp", title, des);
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
			jc.CallStatic(apiName, args);
		}
	}

	private static void log(string msg) {
		Debug.Log(msg);
	}
}
