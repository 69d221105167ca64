/// <summary>
/// Static state shared by the Tencent payment code. It holds the login credentials and session
/// fields that the pay request reads, the app identifiers passed at SDK start, and flags for init
/// and login status. Nothing here checks or resets these values, so they must be filled in before a
/// payment is built.
/// </summary>
public static class TencentConfig {

	//测试环境区服
	public static bool isDebug = false;

	public static string openId;

	public static string openKey;

	public static string sessionId;

	public static string sessionType;

	public static string pf;

	public static string pfKey;

	public static int resId;

	public static bool isCanChange;

	public static bool inited;

	public static bool logined;
	//从网站申请到的appid
	public static string qqAppId = "YOUR_QQ_APP_ID";

	public static string qqAppKey = "YOUR_QQ_APP_KEY";
	
	public static string wxAppId = "YOUR_WX_APP_ID";
	
	public static string wxAppKey = "YOUR_WX_APP_KEY";
	
	public static string msdkKey = "YOUR_MSDK_KEY";
	
	//申请应用时分配的AppId
	public static string offerId = "YOUR_OFFER_ID";
	
	/// <summary>
	/// Debug builds always report zone 1. Otherwise the zone follows the server currently chosen in
	/// AccountControl, and it is read fresh on each access.
	/// </summary>
	public static int zoneId
    {
        get {
			if (isDebug) {
				return 1;
			} else {
				return AccountControl.GetInstance().currentServerId;
			}
		}
    }

	public static bool isNeedTencentLogin;
	
	public static int platform;
	
	public static string pay_token;
	
	public static string access_token;
	
	public static byte rechargeIndex;
    //渠道枚举值
    public enum TencentPlatform
	{
		NONE,
		WEIXIN,
		QQ
	}
}
