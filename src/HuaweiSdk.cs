/*
 * Wraps static calls into a Java SDK class. Each public method forwards its arguments to the Java
 * method of the same name through callSdkApi. pay first packs its arguments into one JSON string.
 * ShowToast instead calls a method on the current Unity activity.
 */
using LitJson;
using UnityEngine;

public class HuaweiSdk : MonoBehaviour {

	private const string SDK_JAVA_CLASS = "com.briredor.ltjd.huawei.HuaweiGameSDK";

	public static void initSDK() {
		callSdkApi("initSDK");
	}
	
	public static void login()
	{
	    //此处需要传入你的浮标key
	    HuaweiSdk.callSdkApi("login", HuaweiConfig.floatKey, HuaweiConfig.appId, HuaweiConfig.cpId, HuaweiConfig.privateKey);
	}
	
	public static void logout()
	{
	    HuaweiSdk.callSdkApi("logout");
	}
	
	//区id区名
	public static void notifyZone(string zoneName, string roleId, string roleName)
	{
	    HuaweiSdk.callSdkApi("notifyZone",zoneName,roleId, roleName);
	}
	
	public static void pay(int money,string productname,string externStr)
	{
	    JsonData ex = new JsonData();
	    ex["money"] = money;
	    ex["productname"] = productname;
	    ex["extern"] = externStr;
	    // Example: pay(6, "gem", "x") sends {"money":6,"productname":"gem","extern":"x"} as a
	    // single string argument.
	    string jstr = ex.ToJson ();
	    HuaweiSdk.callSdkApi("pay",jstr);
	}
	
	
	// 创建浮窗,需要在登录成功后再调用
	public static void createFloatButton() {
	    HuaweiSdk.callSdkApi("createFloatButton");
	}
	
	//上传角色数据
	public static void submitExtendData(string dataStr)
	{
	    HuaweiSdk.callSdkApi("submitExtendData", dataStr);
	}
	
	public static void exitSDK()
	{
	    HuaweiSdk.callSdkApi("exitSDK");
	}
	
	private static void callSdkApi(string apiName, params object[] args) {
		log("Unity3D " + apiName + " calling...");
		// The using block releases the Java class reference after each call, so no handle is kept
		// between calls.
		using (AndroidJavaClass sdkClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			sdkClass.CallStatic(apiName, args);
		}
	}
	
	private static void log(string msg) {
		print(msg);
	}

    public static void ShowToast(int code) {
        log("Unity3D showToast calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("showToast",code);
            }
        }
	}
}
