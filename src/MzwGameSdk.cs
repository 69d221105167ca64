/*
 * Wraps another Java SDK class with the same callSdkApi pattern. Each public method forwards its
 * arguments, or a JSON string built from them, to the static Java method of the same name.
 * MzwConfig holds shared flags and a token that nothing here changes, and MzwStatusCode lists
 * result codes for init, login and payment.
 */
using LitJson;
using UnityEngine;

public static class MzwConfig {
	public static bool isDebug = false;
	public static bool inited = false;
	public static bool logined = false;
	public static string token = string.Empty;
}

public class MzwStatusCode {
	public const int INIT_SUCCESS = 1;						//SDK初始化成功
	public const int INIT_FAIL = 0;							//SDK初始化失败
	public const int LOGIN_SUCESS = 1;						//登录成功
	public const int LOGIN_FAIL = 0;						//登录失败
	/// <summary>
	/// Unlike the int codes above, the payment result is a string, so it must be compared as "1".
	/// </summary>
	public const string PAY_SUCESS = "1";					//充值成功
}

public class MzwSdk : MonoBehaviour {
	const string SDK_JAVA_CLASS = "com.aly.ltjd.mzw.MzwGameSdk";
	
	public static void initSDK() {
		callSdkApi("initSDK");
	}
	
	//登录
	public static void login() {
		callSdkApi("login");
	}
	
	//登出
	public static void logout() {
		callSdkApi("logout");
	}
	
	public static void getPersonInfo(){
		log("Unity3D getPersonInfo calling...");
		// Sends TencentConfig.platform as the only argument.
		callSdkApi("getPersonInfo", TencentConfig.platform);
	}
	
	public static void notifyZone(string zoneName, string roleId, string roleName){
		callSdkApi("notifyZone", zoneName, roleId, roleName);
	}
	
	/// <summary>
	/// Sends one JSON argument such as {"money":6,"productname":"...","extern":"..."}; money is
	/// written as a JSON number because it is an int.
	/// </summary>
	public static void pay(int money, string productname, string externStr){
		JsonData payInfo = new JsonData();
		payInfo["money"] = money;
		payInfo["productname"] = productname;
		payInfo["extern"] = externStr;
		string data = payInfo.ToJson();
		callSdkApi("pay", data);
	}
	
	//数据上报
	public static void submitExtendData(string dataType, string dataStr){
		callSdkApi("submitExtendData", dataType, dataStr);
	}
	
	public static void exitSDK(){
		callSdkApi("exitSDK");
	}
	
	/// <summary>
	/// Wraps the code in a JSON object under the key "code" before sending it.
	/// </summary>
	public static void giftCode(string code) {
		JsonData info = new JsonData();
		info["code"] = code;
		string data = info.ToJson();
		callSdkApi("giftCode", data);
	}
	
	private static void callSdkApi(string apiName, params object[] args) {
		log("Unity3D " + apiName + " calling...");
		using(AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}

	private static void log(string msg) {
		print(msg);
	}

	/// <summary>
	/// Calls showToast on the current activity instance, not on SDK_JAVA_CLASS.
	/// </summary>
	public static void ShowToast(int code) {
		log("Unity3D showToast calling...");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
				jo.Call("showToast", code);
			}
		}
	}
}
