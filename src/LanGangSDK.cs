/*
 * A lazily created instance wraps a static Android Java class. Void calls such as login, logout,
 * exit, pay and the level achievement go through callSdkApi, while account values are read back
 * through callSdkString. pay sends its seven values as one JSON object.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 啦啪（LanGang）渠道 SDK（Android）的调用封装；账号信息从 SDK 读取
/// </summary>
public class LanGangSDK {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.LanGangSDK";

	private static LanGangSDK instance;

	/// <summary>
	/// SDK 初始化完成
	/// </summary>
	public static bool inited = false;

	public static LanGangSDK GetInstance() {
		if (instance == null) {
			instance = new LanGangSDK();
		}
		return instance;
	}

	public void Login() {
		callSdkApi("login");
	}

	public void Logout() {
		callSdkApi("logout");
	}

	public void exitSDK() {
		callSdkApi("exitSDK");
	}

	public void pay(string money, string orderExtInfo, string productName, int index, string diamond, string showName, string roleLevel) {
		JsonData payInfo = new JsonData();
		payInfo["money"] = money;
		// The parameter orderExtInfo is sent under the key extInfo.
		payInfo["extInfo"] = orderExtInfo;
		payInfo["productName"] = productName;
		payInfo["index"] = index;
		payInfo["diamond"] = diamond;
		payInfo["showName"] = showName;
		payInfo["roleLevel"] = roleLevel;
		callSdkApi("pay", payInfo.ToJson());
	}

	/// <summary>
	/// 升级时解锁对应的 Google 成就
	/// </summary>
	public void googleAchievementByLevelUp(int level) {
		// The level goes to achievementByLevelUp as a plain int argument.
		callSdkApi("achievementByLevelUp", level);
	}

	public string GetUID() {
		return callSdkString("getUID");
	}

	public string GetToken() {
		return callSdkString("getToken");
	}

	public string GetChannelCode() {
		return callSdkString("getChannelCode");
	}

	public string GetUserName() {
		return callSdkString("getUserName");
	}

	private static string callSdkString(string apiName) {
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			// A null from Java becomes an empty string, so the four getters never return null.
			return jc.CallStatic<string>(apiName) ?? string.Empty;
		}
	}

	private static void callSdkApi(string apiName, params object[] args) {
		Debug.Log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
