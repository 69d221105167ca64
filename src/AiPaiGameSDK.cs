/*
 * Forwards login, payment and level-up calls to a static Java class through Unity's Android
 * bridge. Payment packs all its arguments into one JSON string, while level-up passes three ints
 * directly.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 爱拍渠道 SDK（Android）的调用封装
/// </summary>
public class AiPaiGameSDK : MonoBehaviour {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.AiPaiGameSDK";

	public static void login() {
		callSdkApi("login");
	}

	public static void pay(string productId, string price, string productName, string productDes, string originalPrice, string serverId, string serverName, int diamond, int roleLevel, int roleId, string extInfo) {
		JsonData payInfo = new JsonData();
		payInfo["productId"] = productId;
		payInfo["price"] = price;
		payInfo["productName"] = productName;
		payInfo["productDes"] = productDes;
		payInfo["originalPrice"] = originalPrice;
		payInfo["serverId"] = serverId;
		payInfo["serverName"] = serverName;
		payInfo["diamond"] = diamond;
		payInfo["roleLevel"] = roleLevel;
		payInfo["roleId"] = roleId;
		payInfo["extInfo"] = extInfo;
		callSdkApi("pay", payInfo.ToJson());
	}

	public static void tolevelUp(int roleLevel, int roleId, int serverId) {
		// The public tolevelUp method calls the Java method named levelUp.
		callSdkApi("levelUp", roleLevel, roleId, serverId);
	}

	private static void callSdkApi(string apiName, params object[] args) {
		print("Unity3D " + apiName + " calling...");
		// Each call creates a new AndroidJavaClass and disposes it through the using block once
		// the static call returns.
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}
}
