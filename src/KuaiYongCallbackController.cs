/*
 * Receives JSON callbacks from the KuaiYong SDK on a persistent GameObject and routes each by
 * callbackType to a handler. The handlers store init and login state and the token in
 * KuaiYongConfig, reset or refresh screens through PanelManager, and pass re-login and exit to
 * AccountControl.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class KuaiYongCallbackController : MonoBehaviour {

	private static KuaiYongCallbackController instance;
    private static Dictionary<string,int> _dict;

    /// <summary>
    /// Keeps the first instance and destroys any later copy's whole GameObject, so a reloaded scene
    /// still leaves one receiver, which is kept across scene loads.
    /// </summary>
    void Start() {
        if (instance != null)
        {
            KuaiYongCallbackController.Destroy(this.gameObject);
            return;
        }
        else
            instance = this;
        KuaiYongCallbackController.DontDestroyOnLoad(this.gameObject);
	}
    public void OnGameSdkCallback(string jsonstr)
    {
        log("KuaiYongCallbackController - OnGameSdkCallback message: jsonstr=" + jsonstr);
       
        // The message must carry callbackType, code and data; an absent field or a non-integer
        // code makes these casts throw and no handler runs. An unknown callbackType falls through
        // the switch and is ignored.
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
            // ExitSDK expects data to be a JSON string; any other type makes this cast throw.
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
        log(string.Format("KuaiYongCallbackController - OnInitResult: code={0}, msg={1}", new object[] { code, msg }));
		// Init succeeds on code 1, while login below succeeds on 0; any other init code returns
		// the player to the start panel.
		if (code == 1) {
            log(("init succeeded"));      //初始化 成功
   
            KuaiYongConfig.inited = true;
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
        log(string.Format("KuaiYongCallbackController - OnLoginResult: code={0}, msg={1}", new object[] { code, data }));
		if (code == 0) {
            

            // On success data is the token string itself, so
            // {"callbackType":"Login","code":0,"data":"abc"} stores "abc".
            KuaiYongConfig.token = (string)data;
            KuaiYongConfig.logined = true;
  //login success
			PanelManager.GetInstance().RefrushCurrentPanel();
			return;
		}
		log(string.Format("Failed login, code={0}, msg={1}", new object[] {code, data}));
        PanelManager.GetInstance().RefrushCurrentPanel();
		
	}
	/// <summary>
	/// 登出回调，清除token并重新登录
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="msg">Message.</param>
	private void OnLogout(int code, JsonData msg)
	{
        log(string.Format("KuaiYongCallbackController - OnLogout: code={0}, msg={1}", new object[] { code, msg }));
        // Only the token is cleared; logined keeps its value, and ReLogin runs as a coroutine on
        // GameManager, so the refresh below may run before it completes.
        KuaiYongConfig.token = string.Empty;
       GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
	}

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="code"></param>
    /// <param name="state"></param>
    private void OnPayCallback(int code, JsonData state)
    {
        log(String.Format("KuaiYongCallbackController - OnPayCallback: code={0}", code));
        // The recharge flag is cleared for every pay result; success (code 1) is only logged.
        GameManager.IsChongZhi = false;
        if (code == 1)
		{
            log(String.Format("KuaiYongCallbackController - Result Sucess state={0}",state));
        }
		else
		{
		}
    }

	/// <summary>
    /// 退出到启动界面
	/// </summary>
    /// <param name="code">0 退出</param>
    /// <param name="msg"></param>
	private void OnExitSDK(int code, string msg)
	{
        log(String.Format("KuaiYongCallbackController - OnExitSDK: code={0}, msg={1}", new object[] { code, msg}));
		// Only code 0 hands control to AccountControl.OnExit; other codes are only logged.
		if (code == 0) {
				AccountControl.GetInstance ().OnExit ();
			return;
		}
		
	}

	/// <summary>
	/// Prints only when KuaiYongConfig.isDebug is set.
	/// </summary>
	private void log(string msg) { 
		if(KuaiYongConfig.isDebug)
		    print(msg);     
	}
}
