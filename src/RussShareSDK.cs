/*
 * Wraps a ShareSDK instance for Facebook and VKontakte login and for sharing, storing login
 * results in RussConfig and passing them on to account and game flows. Init registers auth,
 * user-info and share handlers only. A successful auth sets RussConfig.logined and, for Facebook
 * or VKontakte, chains a user-info request. GetUserInfoResultHandler copies token and userId, then
 * either forwards a login callback on the Android_Sj channel or marks the account logged in and,
 * if a bind is pending, starts it. ShareResultHandler rewards share missions looked up by request
 * id.
 */
using System.Collections;
using UnityEngine;
using LitJson;


public class RussShareSdk {

	/// <summary>
	/// Null until Init runs; every other method dereferences it.
	/// </summary>
	private static cn.sharesdk.unity3d.ShareSDK ssdk;

	public static void Init(){
		Debug.Log("Share SDK init!");
		ssdk = cn.sharesdk.unity3d.ShareSDK.GetInstance ();
		// Plain assignment replaces any handler already set on the instance, so a later Init of
		// another wrapper on the same instance takes over these callbacks.
		ssdk.authHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(AuthResultHandler);
		ssdk.showUserHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(GetUserInfoResultHandler);
		ssdk.shareHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(ShareResultHandler);
	}


	//分享回调!
	public static void ShareResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		LoadingControl.GetInstance().EndLoading(1);
		if (state == cn.sharesdk.unity3d.ResponseState.Success) 
		{
			Debug.Log("share result :");
			Debug.Log (MiniJSON.jsonEncode(result));
			TipManager.GetInstance().ShowTip(1645);
			// The mission id comes from the request id. An unmapped reqID stays 0 and hits
			// default, so nothing is applied. For example, a reqID mapped to 2 applies mission
			// item 2, while a mapped id of 4 is ignored.
			int curMissonId = 0;
			if(ShareMissionController.shareMissionId.ContainsKey(reqID))
			{
				curMissonId = ShareMissionController.shareMissionId[reqID];
			}
			Debug.Log("MissionId=" + curMissonId);
			switch(curMissonId)
			{
			case 1:
				ShareMissionAction.GetInstance.ApplyShareCurMissionItem(1);
				break;
			case 2:
				ShareMissionAction.GetInstance.ApplyShareCurMissionItem(2);
				break;
			case 3:
				ShareMissionAction.GetInstance.ApplyShareCurMissionItem(3);
				break;
			default:
				break;
			}

		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail) 
		{
			// Cancel has no branch, so it shows no tip and grants no reward.
			TipManager.GetInstance().ShowTip(1646);
		} 
	}

	//FB登录
	public static void login_fb(){
		Debug.Log(" IOS Login Facebook!");
		ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.Facebook);
	}

	//FB登出
	public static void loginOutFB(){
			// Only cancels the SDK authorization; RussConfig.logined and CurToken are left as they
			// are.
			ssdk.CancelAuthorize(cn.sharesdk.unity3d.PlatformType.Facebook);
	}

	//VK登录
	public static void login_vk () {
		Debug.Log(" IOS Login VK!");
		ssdk.GetUserInfo (cn.sharesdk.unity3d.PlatformType.VKontakte);
	}

	//VK登出
	public static void loginOutVK () {
		ssdk.CancelAuthorize (cn.sharesdk.unity3d.PlatformType.VKontakte);
	}

	//FB登录
	public static void getAccessToken_fb(){
			ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.Facebook);
	}

	//VK登录
	public static void getAccessToken_vk () {
			ssdk.GetUserInfo (cn.sharesdk.unity3d.PlatformType.VKontakte);
	}

	//获取用户结束后返回结果!
	private static void GetUserInfoResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		LoadingControl.GetInstance().EndLoading(0);
		if (state == cn.sharesdk.unity3d.ResponseState.Success) 
		{
			MonoBehaviour.print ("get user info result :");
			string jsonResult = MiniJSON.jsonEncode(result);
			JsonData resultData = JsonMapper.ToObject(jsonResult);
			
			MonoBehaviour.print("PlatformType:" + type);
			// Requires result to hold "token" and "userId". A missing key indexes as null, and its
			// ToString throws. Nothing here catches that, so the rest of the handler, including
			// the panel refresh, does not run.
			RussConfig.CurToken = result["token"].ToString();
			RussConfig.CurUserId = result["userId"].ToString();
			Debug.Log("Get UserInfo token=" + (string.IsNullOrEmpty(RussConfig.CurToken) ? "" : "***"));
			Debug.Log("userId=" + result["userId"].ToString());
			// The channel is checked before the platform. On Android_Sj, both platforms send a
			// Login callback with code 1 and the token as data, and IsLoginSdk and isInLogin are
			// not set here.
			if (AccountControl.Channel == ChannelType.Android_Sj)
			{
				JsonData jsonData1 = new JsonData();
				jsonData1["callbackType"] = "Login";
				jsonData1["code"] = 1;
				jsonData1["data"] = result["token"].ToString();
				BravoVel.GetInstance().OnGameSdkCallback(jsonData1.ToJson());
			}
			else if (type == cn.sharesdk.unity3d.PlatformType.Facebook){
				AccountControl.GetInstance().IsLoginSdk = true;
				FaceBookSdk.isInLogin = false;
				GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(151, "FACEBOOK_CHANNEL_LOGIN_SUCCESS"));
				// The flag is cleared before the coroutine starts, so a repeated callback does not
				// start a second bind.
				if(RussCallbackMessage.IsBangDing == true)
				{
					RussCallbackMessage.IsBangDing = false;
					GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().LoginFaceBook(RussConfig.CurToken,AccountControl.instance.currentServerId));
				}
			}
			else if (type == cn.sharesdk.unity3d.PlatformType.VKontakte){
				AccountControl.GetInstance().IsLoginSdk = true;
				VkSdk.isInLogin = false;
				if (RussCallbackMessage.IsBangDing == true) {
						RussCallbackMessage.IsBangDing = false;
						GameManager.GetInstance ().StartCoroutine (RussCallbackMessage.GetInstance ().LoginVK (RussConfig.CurToken, AccountControl.instance.currentServerId));
				}
			}
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail) 
		{
			MonoBehaviour.print( "fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) 
		{
			MonoBehaviour.print ("cancel !");
		}
		// Runs for success, fail and cancel alike.
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	//授权结束后返回结果!
	private static void AuthResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		LoadingControl.GetInstance().EndLoading(0);
		if (state == cn.sharesdk.unity3d.ResponseState.Success) 
		{
			// Set on any successful auth, including platforms that get no follow-up user-info
			// request.
			RussConfig.logined = true;
			if (type == cn.sharesdk.unity3d.PlatformType.Facebook){
				Debug.Log("Login Facebook Success!");
				ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.Facebook);
			}
			else if (type == cn.sharesdk.unity3d.PlatformType.VKontakte){
				ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.VKontakte);
			}
			MonoBehaviour.print ("authorize success !");
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail) 
		{
			MonoBehaviour.print( "fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);

		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) 
		{
			MonoBehaviour.print ("cancel !");
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
}
