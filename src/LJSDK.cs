/*
 * A lazily created single instance forwards login and payment to a static Android Java class and
 * keeps the logged-in account in LJAcount. Login passes its custom string straight through; pay
 * packs its five values into one JSON string.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 乐视（LJ）聚合 SDK（Android）的调用封装；登录成功后 LJAcount 保存账号信息
/// </summary>
public class LJSDK {
	const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.LJSDK";

	private static LJSDK instance;

	public static LJSDK Instance {
		get {
			if (instance == null) {
				instance = new LJSDK();
			}
			return instance;
		}
	}

	/// <summary>
	/// 当前登录的账号，未登录时为 null
	/// </summary>
	public LJSDKAcount LJAcount;

	public void Login(string customParams) {
		callSdkApi("login", customParams);
	}

	public void pay(int price, string productDes, int diamond, string extInfo, string notifyUrl) {
		JsonData payInfo = new JsonData();
		payInfo["price"] = price;
		payInfo["productDes"] = productDes;
		payInfo["diamond"] = diamond;
		payInfo["extInfo"] = extInfo;
		payInfo["notifyUrl"] = notifyUrl;
		callSdkApi("pay", payInfo.ToJson());
	}

	private static void callSdkApi(string apiName, params object[] args) {
		Debug.Log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			// Each call opens and disposes its own Java class handle.
			jc.CallStatic(apiName, args);
		}
	}
}
