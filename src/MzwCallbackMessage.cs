/*
 * Keeps one persistent object that receives JSON callback strings, splits each into callbackType,
 * code and data, and sends it to a handler for its type. Init and login results are stored in
 * static fields of MzwConfig (inited, token, logined), and each login result refreshes the current
 * panel. A failed init shows the start panel. A Pay callback clears the GameManager recharge flag
 * whatever its code, and an ExitSDK callback with code -702 asks AccountControl to exit. Messages
 * are printed only while MzwConfig.isDebug is set.
 */
using System;
using UnityEngine;
using LitJson;


public class MzwCallbackMessage: MonoBehaviour
{

    private static MzwCallbackMessage instance;


	// Use this for initialization
    void Start()
    {
        if (instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    #region Callback

    //gameObject:MzwGameSdkManager
    public void OnMzwGameSdkCallback(string jsonstr)
    {
        log("MzwCallbackMessage - OnMzwGameSdkCallback message: jsonstr=" + jsonstr);

        // A missing key or a value of the wrong JSON type throws at these casts; code must be a
        // JSON integer.
        JsonData json = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)json["callbackType"];
        int code = (int)json["code"];
        JsonData data = json["data"];

        switch (callbackType)
        {
            case "InitSDK":
                OnInitResult(code, data);
                break;
            case "Login":
                OnLoginResult(code, data);
                break;
            case "Logout":
                OnLogout(code, data);
                break;
            case "Pay":
                OnPayCallback(code, data);
                break;
            case "ExitSDK":
               // For ExitSDK, data must be a plain JSON string, or the cast throws.
               OnExitSDK(code, (string)data);               
                break;
        }
    }

    #endregion


    #region CallbackMethod

    //code: 1 成功 0 登录失败  -1  登录被yun系统取消 -701 SDK尚未初始化, -702 退出SDK, -703 登出 -704 强制更新
    private void OnInitResult(int code, JsonData msg)
    {
        log(String.Format("MzwCallbackMessage - OnInitResult: code={0}, msg={1}", code, msg));
        // Only code 1 sets inited; any other code leaves it unchanged and returns to the start
        // panel.
        if (code == 1)
        {
            log("init succeeded");
            MzwConfig.inited = true;
        }
        else
        {
            log(String.Format("Failed initing Mzw game sdk, code={0}, msg={1}", code, msg));
            PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
        }
    }

    //code: 0: 取消登录 1：登录成功  -1 SDK尚未初始化 -703 登出
    private void OnLoginResult(int code, JsonData data)
    {
        log(String.Format("MzwCallbackMessage - OnLoginResult: code={0}, msg={1}", code, data));
        if (code == 1)
        {
            // On success, data is the token itself as a JSON string, not an object.
            MzwConfig.token = (string)data;
            MzwConfig.logined = true;
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            log(String.Format("Failed login, code={0}, msg={1}", code, data));
            // Any code other than 1, a cancel included, clears both the token and the login flag.
            MzwConfig.token = null;
            MzwConfig.logined = false;
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    private void OnLogout(int code, JsonData msg)
    {
        log(String.Format("UCCallbackMessage - OnLogout: code={0}, msg={1}", code, msg));
    }

    //-1 SDK佚初始化 0 设备/用户不合法 1支付成功
    private void OnPayCallback(int code, JsonData state)
    {
        log(String.Format("MzwCallbackMessage - OnPayCallback: code={0}", code));
        // The flag is cleared before the code is checked, so the recharge state ends whether or
        // not the payment went through.
        GameManager.IsChongZhi = false;
        if (code == 0)
        {
            log(string.Format("MzwCallbackMessage - Result Sucess state={0}", state));
        }
        else
        {
        }
    }

    private void OnExitSDK(int code,string msg)
    {
       log(String.Format("UCCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg));
       // Only -702 leads to an exit; other codes are only logged.
       if (code == -702)
       {           
            AccountControl.GetInstance().OnExit();
       }
        else
       {
           
       }
    }

    #endregion

    private void log(string msg)
    {
        // Nothing prints unless isDebug is set, and this includes the full callback JSON logged on
        // entry.
        if (MzwConfig.isDebug)
        {
            print(msg);
        }
    }

}
