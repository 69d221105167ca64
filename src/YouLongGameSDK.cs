/*
 * Wraps static calls into an Android Java class so game code can drive the platform kit: each
 * wrapper opens the class, calls one named static method and releases the handle. A purchase runs
 * in two stages on GameManager coroutines. First the ChongZhi handler gets an order from the game
 * server, and only if it leaves a non-empty orderId does pay pack the product and player fields
 * into one JSON string for topay. The getters go through the same class and return its strings
 * directly.
 */
using LitJson;
using UnityEngine;
using System.Collections;

public class YouLongGameSDK : MonoBehaviour {
	private const string SDK_JAVA_CLASS = "com.aly.ltjd.youlong.YouLongGameSDK";
    #region SDK base
    /// <summary>
    /// A new AndroidJavaClass is made on every call and released by the using block, so no Java
    /// handle is held between calls; args pass through in order and must match the Java method's
    /// parameters.
    /// </summary>
    private static void callSdkApi(string apiName, params object[] args)
    {
       
            log("Unity3D " + apiName + " calling...");
            using (var sdk = new AndroidJavaClass(SDK_JAVA_CLASS))
                sdk.CallStatic(apiName, args);
    
    }

    private static void log(string msg){
        print(msg);
    }

    #endregion

    #region SDK api

    /// <summary>
    /// 初始化
    /// </summary>
    public static void initSDK()
    {
        print("call initSDK....");
        // Sends two empty strings as the two arguments.
        callSdkApi("initSDK", new object[]{string.Empty,string.Empty});
    }

     /// <summary>
    /// 登录
    /// </summary>
    public static void login()
    {

        callSdkApi("tologin");
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    public static void loginout()
    {

        callSdkApi("tologinout");
    }

    /// <summary>
    /// 自动登录
    /// </summary>
    public static IEnumerator autologin()
    {
       
        // The call runs as soon as the coroutine takes its first step; the yield break only lets
        // callers start it or yield on it.
        callSdkApi("autologin");
        yield break;
    }

     /// <summary>
    /// 跳转注册界面
    /// </summary>
    public static void Regist() {

        callSdkApi("Regist");
    }

    /// <summary>
    /// 退出SDK
    /// </summary>
    public static void exitSDK() {

        callSdkApi("toexit");
    }

       /// <summary>
    /// 提交扩展数据
    /// </summary>
    public static void submitExtendData(string Playerid, string username, string Serverid)
    {

        // The three values are passed by position, in this order.
        callSdkApi("tosubmitextend", Playerid, username, Serverid);
    }

    /// <summary>
    /// 获取Sid
    /// </summary>
    public static string getSid() {
        log("Unity3D getSid calling...");
        // The Java string is read first and returned; the handle is released when the return
        // leaves the using block.
        using(var sdk = new AndroidJavaClass(SDK_JAVA_CLASS))
            return  sdk.CallStatic<string>("getSid"); 
}

    /// <summary>
    /// 获取玩家Token
    /// </summary>
    public static string getSessionId() {
        log("Unity3D getSessionId calling...");
        using(var sdk = new AndroidJavaClass(SDK_JAVA_CLASS))
            return  sdk.CallStatic<string>("getSessionId");
    }
    
    public static string getNikename() {
		log("Unity3D getgetNikename calling...");
		using(var sdk = new AndroidJavaClass(SDK_JAVA_CLASS))
			return  sdk.CallStatic<string>("getNikename");
	}


    

    #region 支付接口

    public static void StartPay( string serverid, string playerrname, string productprice, string productname,int index, string limitBuyId)
    {
        // Runs on GameManager because this static method has no instance to start a coroutine; the
        // cast wraps indices above 255, for example 256 becomes 0.
        GameManager.GetInstance().StartCoroutine(StartPurchased(serverid, playerrname, productprice, productname,(byte)index , limitBuyId));
    }

    public static IEnumerator StartPurchased(string serverid, string playerrname, string productprice, string productname, byte index, string limitBuyId) {
        // Waits for the handler's purchase coroutine to finish, then reads its orderId; a null or
        // empty orderId ends the purchase without opening payment.
        yield return GameManager.GetInstance().StartCoroutine(chongZhiController.StartPurchased(index,limitBuyId));
        if (!string.IsNullOrEmpty(chongZhiController.orderId))
        {
            pay(serverid, playerrname, productprice, productname, chongZhiController.orderId);
        }
    }

    public static ChongZhiController chongZhiController
    {
        get
        {
            // Looked up on every access, so each read sees the current player's handler; the cast
            // throws if that handler is not a ChongZhiController.
            return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
        }
    }
    /// <summary>
    /// 支付接口
    /// </summary>
    public static void pay(string serverid, string playerrname, string productprice, string productname, string orderid)
    {
     
        // Key names are sent exactly as written, including playerrname, so renaming one changes
        // what topay receives.
        JsonData data = new JsonData();
		data["productname"] = productname;
		data["productprice"] = productprice;
		data["playerrname"] = playerrname;
		data["serverid"] = serverid;
		data["orderid"] = orderid;
		string jsonStr = data.ToJson();
        callSdkApi("topay", jsonStr);
    }

    #endregion

    /// <summary>
    /// 切换账号
    /// </summary>
    public static void SwitchAccount() {
        callSdkApi("SwitchAccount");
    }

    /// <summary>
    /// Toast
    /// </summary>
    public static void ShowToast(int code)
    {
        log("Unity3D showToast calling...");
        // Unlike the other calls, this goes through UnityPlayer's currentActivity and calls an
        // instance method on it, so the activity itself must provide showToast taking an int.
        using (var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var activity = up.GetStatic<AndroidJavaObject>("currentActivity"))
            activity.Call("showToast", code);
    }
	


    #endregion
}
