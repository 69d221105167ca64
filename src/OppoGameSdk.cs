/*
 * Bridges to another Java SDK class through callSdkApi and keeps login state on the C# side.
 * OppoApiParams groups result codes by leading digit: 1001–1010 general, 2001 login, 3001 payment,
 * 4001 charging, 5001–5002 balance and order repeats. initSDK sends the app key and secret.
 * OnGetUserInfo stores an ssoid and token, sets OppoConfig.logined from the token and refreshes
 * the current panel.
 */
using UnityEngine;

public class OppoApiParams {
	public const int SUCESS = 1;
	public const int FAILED = 0;

	public const int GLOBAL_CODE_OK 		= 1001;
	//用户未登录
	public const int GLOBAL_CODE_NOT_LOGIN = 1002;
	//网络问题
	public const int GLOBAL_CODE_NET_ERROR = 1003;
	//系统错误
	public const int GLOBAL_CODE_SYSTEM_ERROR = 1004;
	//token失效
	public const int GLOBAL_CODE_TOKEN_TIMEOUT = 1005;
	//参数错误
	public const int GLOBAL_CODE_REQUEST_ERROR = 1006;
	//未知错误
	public const int GLOBAL_CODE_SYSTEM_UNKNOW = 1007;
	//用户取消了本次支付流程
	public const int GLOBAL_CODE_USER_CANCEL = 1008;
	public const int GLOBAL_CODE_NOT_JSON = 1009;
	public const int GLOBAL_CODE_LOGIN_ERROR = 1010;


	//已经登陆过了
	public const int LOGIN_CODE_ALREADY_LOGIN = 2001;
	//用户支付馀额不足
	public const int PAYMENT_CODE_USER_BALANCE_NOT_ENOUGH	= 3001;
	//扣费失败
	public const int CHARGE_CODE_FAILURE	 = 4001;
	//余额助粒不足 
	public const int PAYMENT_CODE_NDOU_NOT_ENOUGH = 5001;
	//合作方订单号重复
	public const int PAYMENT_CODE_NDOU_ORDER_REPEAT = 5002;
}

//oppo SDK参数值
public class OppoConfig {
	/// <summary>
	/// In the shown code only OnGetUserInfo sets logined; inited is never assigned.
	/// </summary>
	public static bool logined = false;
	public static bool inited = false;
}

public class OppoGameSdk {
	private const string appKey = "YOUR_OPPO_APP_KEY";
	private const string appSecret = "YOUR_OPPO_APP_SECRET";
	const string SDK_JAVA_CLASS = "com.game.u3d.nearme.OppoGameSdk";
	private const string appId = "YOUR_OPPO_APP_ID";
		
	/// <summary>
	/// Every OnGetUserInfo call overwrites both values, empty strings included.
	/// </summary>
	public static string token = string.Empty;
	public static string ssoid = string.Empty;
	
	private static string nickName = string.Empty;
	
	private static void callSdkApi(string apiName, params object[] args) {
		log("Unity3D " + apiName + " calling...");
		using(AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
			jc.CallStatic(apiName, args);
		}
	}

	/// <summary>
	/// Uses Debug.Log because OppoGameSdk is not a MonoBehaviour and so cannot call print.
	/// </summary>
	private static void log(string msg) {
		Debug.Log(msg);
	}
	
	//初始化sdk
	public static void initSDK() {
		log("call initSDK....");
		callSdkApi("initSDK", appKey, appSecret);
	}

	//登录
	public static void login() {
		callSdkApi("login");
	}
	
	public static string getNikename(){
		return nickName;
	}
	
	//获取sd卡账户信息
	public static void getUserInfo(){
		callSdkApi("getUserInfo");
	}
	
	//获取sd卡账户信息返回
	public static void OnGetUserInfo(string uSsoid, string uToken){
		token = uToken;
		ssoid = uSsoid;
		
		// The token alone decides login state: a non-empty token counts as logged in even when the
		// ssoid is empty, and a null or empty token counts as logged out.
		if(!string.IsNullOrEmpty(token)){
			OppoConfig.logined = true;
		}else{
			OppoConfig.logined = false;
		}
		// Runs after every result, logged in or not.
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	
	//利用oppo币购买
	public static void pay(int moneyAmount, string productName, string productId,
		string backUrl, string appName, string userName, string userId, string appExt){
		// The eight arguments are positional and must match the Java pay signature in this exact
		// order; moneyAmount is passed as a Java int.
		callSdkApi("pay", moneyAmount, productName, productId, backUrl, appName, userName, userId, appExt);
	}
	
	//切换账号
	public static void SwitchAccount(){
		callSdkApi("SwitchAccount");
	}
	
	//数据上报
	public static void submitExtendData(string serverName, string name, string level){
		// appId is put in front of the three caller strings, so Java receives four arguments.
		callSdkApi("submitExtendData", appId, serverName, name, level);
	}
	
	public static void exit(){
		callSdkApi("exit");
	}

	//展示或收起悬浮窗
	public static void showSprite() {
		callSdkApi("showSprite");
	}
	
	public static void dissmissSprite(){
		callSdkApi("dissmissSprite");
	}
	
	public static void showGameCenter(){
		callSdkApi("showGameCenter");
	}
}
