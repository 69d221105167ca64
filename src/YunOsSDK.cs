/*
 * Bridges the game to a second Android platform class with the same pattern, opening the class
 * fresh for each call and passing user info and payment requests as separate string arguments.
 * Payment first runs the ChongZhi handler's GetPurchasedUrlAndOrder coroutine on GameManager. It
 * then calls toPay with the resulting orderId, but only when that orderId is non-empty.
 */
using UnityEngine;
using System.Collections;

public class YunOsSDK : MonoBehaviour
{
	private const string SDK_JAVA_CLASS = "com.aly.ltjd.yunos.YunOsSDK";
    #region SDK base
    private static void callSdkApi(string apiName, params object[] args)
    {

        log("Unity3D " + apiName + " calling...");
        using (var sdk = new AndroidJavaClass(SDK_JAVA_CLASS))
            sdk.CallStatic(apiName, args);

    }

    private static void log(string msg)
    {
        print(msg);
    }

    #endregion

    #region SDK api


    public static void setUserInfo(string userid, string username) {
		log("Unity3D toSetUserInfo calling...");
		// The message is logged twice, once here and once in callSdkApi, under two different
		// names.
		callSdkApi("toSetUserInfo", userid, username);
    }

    public static void toPay(string bizOrderNo, string objname, string objprice,string notifyUrl)
    {
        log("Unity3D toPay calling...");
        // Passed by position: order number, item name, price, then the notify URL.
        callSdkApi("toPay", bizOrderNo, objname, objprice, notifyUrl);
    }

    public static void StartPay(int index, string goodsId, string objname, string objprice, string asyncUrl)
    {
        GameManager.GetInstance().StartCoroutine(StartPurchased((byte)index, goodsId, objname, objprice, asyncUrl));
    }

    public static IEnumerator StartPurchased(byte index, string goodsId, string objname, string objprice, string asyncUrl)
    {
        yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrlAndOrder(index, goodsId));
        // A null or empty orderId stops here with no message, so no payment screen opens.
        if (!string.IsNullOrEmpty(chongZhiController.orderId))
        {
            Debug.Log("Yunos  pay " + chongZhiController.orderId + index);
            toPay(chongZhiController.orderId, objname, objprice, asyncUrl);
        }
    }

    public static ChongZhiController chongZhiController
    {
        get
        {
            return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi);
        }
    }
    #endregion
}
