/*
 * Receives the game SDK's callbacks as JSON strings and turns them into changes to the shared
 * HuaweiConfig state and into UI calls. A single instance persists across scene loads.
 * OnHuaweiGameSdkCallback reads callbackType, code and data, then dispatches to one handler per
 * type. Init and login treat code 1 as success, payment treats code 0 as success, logout clears
 * the stored account and starts a re-login, and exit acts only on code -702. All logging goes
 * through log, which prints only in debug mode.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;


//所有华为游戏sdk的回调/消息在这处理
public class HuaweiCallbackMessage: MonoBehaviour {

	private static HuaweiCallbackMessage instance;
	private static Dictionary<string, int> aip;
	
	/// <summary>
	/// The first instance is kept and marked DontDestroyOnLoad; any later copy, such as one from
	/// reloading a scene that contains it, destroys its own GameObject.
	/// </summary>
	void Start(){
		if(instance != null)
		{
			Destroy (gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	//华为游戏回调
	public void OnHuaweiGameSdkCallback(string jsonstr)
	{
		log ("OnHuaweiGameSdkCallback - OnHuaweiGameSdkCallback message: jsonstr=" + jsonstr);

		// A missing key or a field of another type makes the LitJson cast throw before any
		// dispatch.
		JsonData json = JsonMapper.ToObject(jsonstr);
		string callbackType = (string)json["callbackType"];
		int code = (int)json["code"];
		JsonData data = json["data"];
		
		// Unknown callback types are ignored.
		switch (callbackType) {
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
			// For ExitSDK, data must be a JSON string rather than an object.
			OnExitSDK(code, (string)data);
			break;
		default: break;
		}
	}

	void OnInitResult(int code, JsonData msg)
	{
		log(string.Format("HuaweiCallbackMessage - OnInitResult: code={0}, msg={1}" , code , msg));
		if (code == 1)
		{
			log("init succeeded");
			HuaweiConfig.inited = true;
		}
		else 
		{
			log(string.Format("Failed initing Huawei game sdk, code={0}, msg={1}", code, msg));
			// On failed init the start panel is shown again.
			PanelManager.GetInstance().ShowPanel(Config.StartPanel,false,false);
		}
	}
	
	void OnLoginResult(int code, JsonData data)
	{
		log(string.Format("HuaweiCallbackMessage - OnLoginResult: code={0}, msg={1}" , code , data));
		if (code == 1) {

			// A successful login needs both accesstoken and username in data.
			HuaweiConfig.token = (string)data["accesstoken"];
			HuaweiConfig.username = (string)data["username"];

			log ("Login Sucess || Username : " + HuaweiConfig.username);
			HuaweiConfig.logined = true;
			// The current panel is refreshed on both outcomes, so it always reflects the login
			// state.
			PanelManager.GetInstance().RefrushCurrentPanel();	
			
		} else {
			log(string.Format("Failed login, code={0}, msg={1}", code, data));
			PanelManager.GetInstance().RefrushCurrentPanel();	
		}
	}
	
	void OnLogout(int code, JsonData msg)
	{
		log(string.Format("UCCallbackMessage - OnLogout: code={0}, msg={1}", code, msg));
		HuaweiConfig.logined = false;
		HuaweiConfig.username = string.Empty;
		HuaweiConfig.token = string.Empty;

		// ReLogin runs as a coroutine on GameManager's instance, not on this object.
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());

		PanelManager.GetInstance().RefrushCurrentPanel();	
	}
	
	void OnPayCallback(int code, JsonData state)
	{
		log(string.Format("HuaweiCallbackMessage - OnPayCallback: code={0}", code));
		// Cleared before the code is checked, so the flag resets on success and failure alike.
		GameManager.IsChongZhi = false;
		if (code == 0)
		{
			//支付成功
			log(string.Format("HuaweiCallbackMessage - Result Sucess state={0}", state));
			
		}
		else
		{
			//支付失败
			TipManager.GetInstance().ShowTip(41025);
			
		}
	}
	
	void OnExitSDK(int code, string msg)
	{
		log(string.Format("UCCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg));
		// Any other exit code is ignored.
		if (code == -702) {
			AccountControl.GetInstance().OnExit();
		}
	}
	
	void log(string msg)
	{
		if (HuaweiConfig.isDebug) {
			print (msg);
		}
	}
}
