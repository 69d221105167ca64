/*
 * Receives JSON callbacks from the Kugou SDK on a persistent GameObject and dispatches them by
 * callbackType, as the KuaiYong receiver does but with different success codes. Login stores
 * username, nickname and token in KugouConfig and shows the SDK float button; failed login and
 * logout remove it. Init success is recorded in MzwConfig.inited.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class KugouCallbackMessage : MonoBehaviour {

	private static KugouCallbackMessage instance;
    private static Dictionary<string,int> _dict;

    /// <summary>
    /// Only the first instance is kept across scene loads; later copies destroy their own
    /// GameObject.
    /// </summary>
    void Start() {
        if (instance != null)
        {
            KugouCallbackMessage.Destroy(this.gameObject);
            return;
        }
        else
            instance = this;
        KugouCallbackMessage.DontDestroyOnLoad(this.gameObject);
	}
    public void OnKugouGameSdkCallback(string jsonstr)
    {
		
		log("KugouCallbackMessage - OnKugouGameSdkCallback message: jsonstr=" + jsonstr);

        // A missing field or a non-integer code throws here before dispatch, and unknown callback
        // types are ignored.
        JsonData  jsonObjct = JsonMapper.ToObject (jsonstr);

        string callbackType = (string)jsonObjct ["callbackType"];
        int code = (int)jsonObjct ["code"];
        JsonData data = jsonObjct ["data"];

        switch(callbackType){
        case "InitSDK":
            OnInitResult(code, data);
            break;
        case "Login":
            OnLoginResult(code,data);
            break;
        case "Logout":
            OnLogout(code, data);
            break;
        case "Pay":
            OnPayCallback(code, data);
            break;
        case "ExitSDK":
            OnExitSDK(code, (string)data);
            break;
        }
	}
	/// <summary>
	/// / 初始化结果
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="msg">Message.</param>
	private void OnInitResult(int code, JsonData msg)
	{
        log(string.Format("KugouCallbackMessage - OnInitResult: code={0}, msg={1}", new object[] { code, msg }));
		// Init succeeds on code 1; any other code sends the player back to the start panel.
		if (code == 1) {
            log(("init succeeded"));
            MzwConfig.inited = true;
			return;
		}
		
		log(string.Format("Failed initing Mzw game sdk, code={0}, msg={1}", new object[] {code, msg}));

		PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
	}
	/// <summary>
	/// 登录回调，根据返回code判定登录状态。
	/// </summary>
	/// <param name="code">Code.</param>	
	/// <param name="data">Message.</param>		
	private void OnLoginResult(int code, JsonData data)
	{
        log(string.Format("KugouCallbackMessage - OnLoginResult: code={0}, msg={1}", new object[] { code, data }));
		// Login succeeds on code 1, with data an object holding username, nickname and token
		// strings; the float button is created only after logined is set.
		if (code == 1) {
            //token ok

            KugouConfig.username = (string)data ["username"];
			KugouConfig.nickname = (string)data ["nickname"];
			KugouConfig.token = (string)data ["token"];
			KugouConfig.logined = true;
			KugouSdk.createFloatButton ();
  //login success
			PanelManager.GetInstance().RefrushCurrentPanel();
			return;
		}
		log(string.Format("Failed login, code={0}, msg={1}", new object[] {code, data}));
		// A failed login removes any float button, refreshes the screen and leaves earlier
		// KugouConfig values as they were.
		KugouSdk.destroyFloatButton ();
		PanelManager.GetInstance().RefrushCurrentPanel();
		
	}
	/// <summary>
	/// 登出回调，移除悬浮按钮
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="msg">Message.</param>
	private void OnLogout(int code, JsonData msg)
	{
        log(string.Format("KugouCallbackMessage - OnLogout: code={0}, msg={1}", new object[] { code, msg }));
		// Logout keeps the token and logined flag and does not refresh the screen.
		KugouSdk.destroyFloatButton ();
	}

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="state"></param>
    private void OnPayCallback(int code, JsonData state)
    {
        log(String.Format("KugouCallbackMessage - OnPayCallback: code={0}", code));
        GameManager.IsChongZhi = false;
        // Pay success here is code 0, unlike the KuaiYong receiver; the recharge flag was already
        // cleared above either way.
        if (code == 0)
		{
          
            log(String.Format("KugouCallbackMessage - Result Sucess state={0}",state));
        }
		else
		{
		}
    }

	/// <summary>
    /// 退出到启动界面
	/// </summary>
	/// <param name="code">-702 跳转cp自己退出</param>
    /// <param name="msg"></param>
	private void OnExitSDK(int code, string msg)
	{
        log(String.Format("KugouCallbackMessage - OnExitSDK: code={0}, msg={1}", new object[] { code, msg}));
        // Only -702 hands exit to AccountControl.OnExit; other exit codes are logged and ignored.
        if (code == -702)
        {

            AccountControl.GetInstance().OnExit();
			return;
		}
		
	}


	/// <summary>
	/// Prints only when KugouConfig.isDebug is set.
	/// </summary>
	private void log(string msg) { 
		if(KugouConfig.isDebug)
		    print(msg);     
	}
}
