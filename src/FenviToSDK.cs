/*
 * Wraps static calls into an Android Java SDK class and receives its login callback. callSdkApi
 * loads the class named by SDK_JAVA_CLASS and invokes a static method by name, and login, signOut,
 * showFloatButton and pay all go through it. StartPay first asks ChongZhiController for an order,
 * and calls pay only when an order id comes back.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class FenviToSDK : MonoBehaviour
{
    //Android   完整类名
    private const string SDK_JAVA_CLASS = "cn.FenviTo.gamesdk.unity3d.FenviToGameSdk";
	//玩家ID
	public static string userid = null;
	//玩家的昵称
	public static string username = null;
	//是否登陆
	public static bool logined = false;
	
	private static void callSdkApi(string apiName, params object[] args)
	{
		print ("Unity3D " + apiName + " calling...");
		// The AndroidJavaClass is disposed after each call, so every call looks the class up
		// again.
		using (AndroidJavaClass jc = new AndroidJavaClass (SDK_JAVA_CLASS))
		{
			jc.CallStatic(apiName, args);
		}
	}

	public void OnFenviToSDKInit(string jsonstr)
	{
		Debug.Log ("FenviToCallbackMessage - OnMiGameSdkCallback message: jsonstr=" + jsonstr);
		JsonData jd = JsonMapper.ToObject (jsonstr);
		// The callback JSON must hold string fields userid and username; both are kept in static
		// fields before logined is set and the panel refreshed.
		userid = (string)jd["userid"];
        username = (string)jd["username"];
		logined = true;
		Debug.Log ("login succeeded: userid=" + userid + ", username=" + username);
        PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void OnFenviToSDKPay(string jsonstr)
	{
		
	}
	
	//登陆
	public static void login()
	{
        callSdkApi("login");
	}
	
	//注销
	public static void signOut()
	{
		
		callSdkApi("signOut");
	}
	
	//是否显示悬浮按钮
	public static void showFloatButton(bool isShow)
	{
		callSdkApi("showFloatButton", new object[]{isShow});
	}

	public static ChongZhiController chongZhiController
	{
		get
		{
			return (ChongZhiController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi));
		}
	}

	public static void StartPay(long payMoney, string subject, string body, int index, string limitBuyId)
	{
		// index is cast to byte, so values above 255 wrap in the default unchecked context, and
		// 256 becomes 0.
		GameManager.GetInstance().StartCoroutine(StartPurchased(payMoney, subject, body, (byte)index, limitBuyId));
	}

	public static IEnumerator StartPurchased(long payMoney, string subject, string body, byte index, string goodsId)
	{
		yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrlAndOrder(index, goodsId));
		
		if (!string.IsNullOrEmpty(chongZhiController.orderId))
		{
			RussPayCallMessage.PurchasePrice=string.Empty;
			// The amount is multiplied by 100 before the SDK call, so 6 becomes 600; PurchasePrice
			// is cleared first.
			pay(payMoney * 100, subject, body, chongZhiController.orderId);
		}
	}



	/**
     * @param payMoney
     *            支付金额
     * @param subject
     *            x项
     */
	public static void pay(long payMoney, string subject, string body, string orderID)
    {
        callSdkApi("pay", new object[]{payMoney, subject, body, orderID });
	}	
	
}
