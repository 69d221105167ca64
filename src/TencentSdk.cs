/*
 * Forwards game requests to a Java class on Android through static JNI calls. Each public method
 * packs its arguments and hands them to callSdkApi, which invokes a static Java method of the same
 * name. Results come back later from the Java side, not through these calls. pay builds its
 * request from the session state held in TencentConfig, so login data must be stored there first.
 */
using LitJson;
using UnityEngine;

public class TencentSdk : MonoBehaviour
{
	public const int MESSAGE_INIT_SDK_FAIL = 101;
	
	public const int MESSAGE_USER_LOGIN_FAIL = 102;
	
	private const string SDK_JAVA_CLASS = "cn.tencent.gamesdk.unity3d.TencentGameSdk";

	public static PersonInfo tencentPersonInfo = new PersonInfo();

	public static void initSDK(string qqAppId, string qqAppKey, string wxAppId, string wxAppKey, string offerId, string msdkKey)
	{
		print("call initSDK....");
		callSdkApi("initSDK", new object[]
		{
			qqAppId,
			qqAppKey,
			wxAppId,
			wxAppKey,
			offerId,
			msdkKey
		});
	}

	public static void login()
	{
		callSdkApi("login", new object[0]);
	}

	public static void loginQQ()
	{
		callSdkApi("loginQQ", new object[0]);
	}

	public static void loginWX()
	{
		callSdkApi("loginWX", new object[0]);
	}

	public static void logout()
	{
		callSdkApi("logout", new object[0]);
	}

	public static void getPersonInfo()
	{
		log("Unity3D getPersonInfo calling...");
		callSdkApi("getPersonInfo", new object[]
		{
			(int)TencentConfig.platform
		});
	}

	public static void notifyZone(string zoneName, string roleId, string roleName)
	{
		callSdkApi("notifyZone", new object[]
		{
			zoneName,
			roleId,
			roleName
		});
	}

	/// <summary>
	/// Serializes the stored credentials, zone and resource settings plus the amount into one JSON
	/// string, so the Java side receives a single argument. The amount is sent as text: 60 becomes
	/// "60".
	/// </summary>
	public static void pay(int diamondNum)
    {
		JsonData amt = new JsonData ();
        amt["offerId"] = TencentConfig.offerId;
        amt["openId"] = TencentConfig.openId;
        amt["openKey"] = TencentConfig.openKey;
        amt["sessionId"] = TencentConfig.sessionId;
        amt["sessionType"] = TencentConfig.sessionType;
        amt["zoneId"] = TencentConfig.zoneId;
        amt["pf"] = TencentConfig.pf;
        amt["pfKey"] = TencentConfig.pfKey;
        amt["resId"] = TencentConfig.resId;
        amt["isCanChange"] = TencentConfig.isCanChange;
        amt["saveValue"] = diamondNum.ToString();
		string param = amt.ToJson () ;
        callSdkApi("pay", new object[] { param});
    }
	
	public static void submitExtendData(string dataType, string dataStr)
	{
		callSdkApi("submitExtendData", new object[]
		{
			dataType,
			dataStr
		});
	}

	public static void exitSDK()
	{
		callSdkApi("exitSDK", new object[0]);
	}

	/// <summary>
	/// A new AndroidJavaClass is created and disposed on every call. The Java method must be
	/// static, and its parameters must match args in count and type.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args)
	{
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			androidJavaClass.CallStatic(apiName, args);
		}
	}

	private static void log(string msg)
	{
		MonoBehaviour.print(msg);
	}
	
	/// <summary>
	/// Unlike the other calls, this one targets the current Unity activity instance, so that
	/// activity must define a showToast method that takes an int.
	/// </summary>
	public static void ShowToast(int code)
    {
		log("Unity3D showToast calling...");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("showToast", new object [] {code});
			}
		}
    }
}
