/*
 * Parses JSON callback messages that carry callbackType, code and data fields, and sends each one
 * to a handler chosen by its type. The controller is a lazily created singleton. For a successful
 * "Pay" callback, it takes the purchase JSON and signature from data and posts them as a form
 * through a coroutine run on GameManager. It also finds the product's position in the pay ID table
 * and logs the recharge entry at that position. Every Pay callback, whatever its code, ends by
 * refreshing the current panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class DraviTraGooglePayCallbackController
{
    private static DraviTraGooglePayCallbackController instance;


    public DraviTraGooglePayCallbackController()
    {

    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same one on every later call.
    /// </summary>
    public static DraviTraGooglePayCallbackController GetInstance()
    {
        if (instance == null)
        {
            instance = new DraviTraGooglePayCallbackController();
        }
        return instance;
    }

    #region Callback

    public void OnGameSdkCallback(string jsonstr)
    {
        log("OnGameSdkCallback message: jsonstr=" + jsonstr);

        // ToObject throws on malformed text, and a missing key or a value of another JSON type
        // throws at these casts, which ends the callback.
        JsonData json = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)json["callbackType"];
        int code = (int)json["code"];
        JsonData data = json["data"];

        // Callback types other than these two fall through and are ignored.
        switch (callbackType)
        {
            case "Pay":
                OnPay(code, data);
                break;
            case "InitSDK":
                OnInitResult();
                break;
        }
    }

    #endregion

    #region CallbackMethod

    private void OnInitResult()
    {
        log("DraviTra GooglePay Init sucess");
    }

    public void OnPay(int code, JsonData data)
    {
        log(string.Format("OnPayResult: code={0}, msg={1}", code, data));
        //code:-4: 连接服务器失败；-2： 服务器签名不一致
        //-1：服务器操作失败；-3：Play服务异常；-5：验签失败；-6： 取消；-8：没有查询到待支付的订单
        //0: 成功； 1：购买经过Google核实成功；2：购买物品查询成功；3：购买支付时间范文客户端看

        if (code == 0)
        {
            // data must hold all four string fields; purchase is itself a JSON string, which is
            // parsed again to read productId.
            string purchase = (string)data["purchase"];
            string signature = (string)data["signature"];
            string orderId = (string)data["orderId"];
            string store = (string)data["store"];
            JsonData order = JsonMapper.ToObject(purchase);
            string productId = (string)order["productId"];

            WWWForm form = new WWWForm();
            form.AddField("purchase", purchase);
            form.AddField("signature", signature);
            // The form sends only purchase and signature; the controller is looked up through the
            // current player, so a player must be loaded.
            GameManager.GetInstance().StartCoroutine(this.chongZhiController.SendDraviTraPurchased(form,productId));

            int k_chongZhiMoney = 0;
            // This is a linear search in which the last match wins; if no entry matches, the index
            // stays 0. For example, a productId at position 3 gives index 3 and logs recharge
            // entry 3.
            for (int i = 0; i < DraviTraPaySDK.googlePayID.Length; i++)
            {
                if (DraviTraPaySDK.googlePayID[i].Equals(productId))
                {
                    k_chongZhiMoney = i;
                }
            }

            ChongZhiInfo chongZhiInfo = RechargePool.GetChongZhiInfo(k_chongZhiMoney);
            Debug.Log("PayIndex/" + k_chongZhiMoney + "Money/" + chongZhiInfo.money);
        }
        // This runs for every code, so failed payments refresh the panel too.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Clears the recharge flag, closes the loading screen and shows tip 41025.
    /// </summary>
    private void onFailed(string e)
    {
        Debug.Log("Purchase failed: ");
        GameManager.IsChongZhi = false;
        LoadingControl.GetInstance().EndLoading(20);//关闭loading界面
        TipManager.GetInstance().ShowTip(41025);
    }

    #endregion

    /// <summary>
    /// Read fresh from the current player's handler on every access.
    /// </summary>
    public ChongZhiController chongZhiController
    {
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }
    private static void log(String msg)
    {
        Debug.Log(msg);
    }
}
