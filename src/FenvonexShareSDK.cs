/*
 * Wraps a ShareSDK instance for social login and sharing, and keeps one cached login record per
 * platform. Init gets the SDK instance and registers static handlers for auth, share, user-info,
 * friend-list and follow results, so it must run before any other method. Login, Bangding and the
 * getAccessToken methods all request user info. GetUserInfoResultHandler then fills the platform's
 * ShareSDKUser from the SDK's stored auth info and notifies the start panel's login item.
 * IsLoginSDK answers from that cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


/// <summary>
/// The decode helpers use `as`, so a top-level JSON value of the other kind yields null instead of
/// throwing; for example, hashtableFromJson on "[1,2]" returns null.
/// </summary>
public static class MiniJsonExtensions
{
	public static string toJson( this Hashtable obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static string toJson( this Dictionary<string, string> obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static ArrayList arrayListFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as ArrayList;
	}

	public static Hashtable hashtableFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as Hashtable;
	}
}

public class FenvonexShareSdk {
	
	/// <summary>
	/// Null until Init runs; every other method dereferences it and would throw a
	/// NullReferenceException before Init.
	/// </summary>
	private static cn.sharesdk.unity3d.ShareSDK ssdk;
	
	
	public System.Delegate hideCode;
	public static string curfilepath;
	
	/// <summary>
	/// Entries are created lazily by GetShareSDKUser and nothing in this class removes them;
	/// LoginOut only clears the isLogin flag.
	/// </summary>
	private static Dictionary<cn.sharesdk.unity3d.PlatformType,ShareSDKUser> userList = new Dictionary<cn.sharesdk.unity3d.PlatformType, ShareSDKUser>();
	
	public static void Init(){
		Debug.Log("Share SDK init!");
		ssdk =  cn.sharesdk.unity3d.ShareSDK.GetInstance ();
		// Plain assignment replaces any handler already set on the instance, so if another
		// wrapper's Init runs later on the same instance, it receives these callbacks instead.
		ssdk.authHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(AuthResultHandler);
		ssdk.shareHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(ShareResultHandler);
		ssdk.showUserHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(GetUserInfoResultHandler);
		ssdk.getFriendsHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(OnGetFriendsResultHandler);
		ssdk.followFriendHandler = new cn.sharesdk.unity3d.ShareSDK.EventHandler(OnFollowFriendResultHandler);

	}
	


	//分享回调!
	public static void ShareResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		// On failure, stored authorization is cancelled only for Facebook and Twitter, and tip
		// 1646 is shown. On cancel, tip 1647 is shown.
		if (state == cn.sharesdk.unity3d.ResponseState.Success) 
		{
				Debug.Log ("share result :");
				Debug.Log (MiniJSON.jsonEncode(result));
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail) 
		{
				// A missing key reads as null from the Hashtable and concatenates as empty text,
				// so the log line does not throw.
				Debug.Log( "fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
				if (type == cn.sharesdk.unity3d.PlatformType.Facebook) {
						ssdk.CancelAuthorize (cn.sharesdk.unity3d.PlatformType.Facebook);
				} else if (type == cn.sharesdk.unity3d.PlatformType.Twitter) {
						ssdk.CancelAuthorize (cn.sharesdk.unity3d.PlatformType.Twitter);
				}
				TipManager.GetInstance().ShowTip(1646);
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) 
		{
				Debug.Log ("cancel !");
				TipManager.GetInstance().ShowTip(1647);
		}
	}

	//登录(授权)
	public static void Login(cn.sharesdk.unity3d.PlatformType type){
		Debug.Log ("ShareSDK Login : " + type);
		// Asks for user info rather than plain authorization; the cached user is filled in
		// GetUserInfoResultHandler.
		ssdk.GetUserInfo(type);
	}

	public static void Bangding (cn.sharesdk.unity3d.PlatformType type)
	{
		Login(type);
	}
	
	//登出
	public static void LoginOut (cn.sharesdk.unity3d.PlatformType type)
	{
		// Creates the entry if it is absent. Token and userId are kept, but IsLoginSDK now returns
		// false because it also checks isLogin.
		ShareSDKUser user = GetShareSDKUser (type);
		user.isLogin = false;
		ssdk.CancelAuthorize (type);
	}
	
	//FB登录
	public static void getAccessToken_fb(){
		ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.Facebook);
	}
	
	//VK登录
	public static void getAccessToken_vk () {
		ssdk.GetUserInfo (cn.sharesdk.unity3d.PlatformType.VKontakte);
	}
	
	//Twitter or Others 登录
	public static void getAccessToken_Twitter () {
		ssdk.GetUserInfo (cn.sharesdk.unity3d.PlatformType.Twitter);
	}
	
	//获取用户结束后返回结果!

	private static void GetUserInfoResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		try
		{
			LoadingControl.GetInstance().EndLoading(0);
			if (state == cn.sharesdk.unity3d.ResponseState.Success) 
			{
				MonoBehaviour.print ("get user info result :");
				Debug.Log ("user----info Facebook");
				// Reads the SDK's stored auth info rather than the result argument. The
				// encode/decode round trip yields a Hashtable, and any other type throws in the
				// cast and lands in the catch below. An empty result returns early, which skips
				// the panel refresh.
				Hashtable userInfo = (Hashtable)MiniJSON.jsonDecode (MiniJSON.jsonEncode (ssdk.GetAuthInfo (type)));
				if (userInfo == null || userInfo.Count <= 0)
					return;
				ShareSDKUser user = GetShareSDKUser (type);
				user.isLogin = true;
				// Later matching keys overwrite earlier ones. "secret" wins over "tokenSecret",
				// and "uid" over "userID" over "userId"; for example, userId "a" together with uid
				// "b" leaves userId "b".
				if (userInfo.ContainsKey ("token")) {
					user.token = userInfo ["token"].ToString ();
				}
				if (userInfo.ContainsKey ("tokenSecret")) {
					user.tokensecret = userInfo ["tokenSecret"].ToString ();
				}
				if (userInfo.ContainsKey ("secret")) {
					user.tokensecret = userInfo ["secret"].ToString ();
				}
				if (userInfo.ContainsKey ("userId")) {
					user.userId = userInfo ["userId"].ToString ();
				}
				if (userInfo.ContainsKey ("userID")) {
					user.userId = userInfo ["userID"].ToString ();
				}
				if (userInfo.ContainsKey ("uid")) {
					user.userId = userInfo ["uid"].ToString ();
				}
				// A missing key indexes as null and is skipped, so any earlier userName is kept.
				if (userInfo ["userName"] != null) {
					user.userName = userInfo ["userName"].ToString ();
				}
				Debug.Log("Get UserInfo token=" + (string.IsNullOrEmpty(user.token) ? "" : "***"));
				Debug.Log("userName=" + user.userName);
				Debug.Log("PlatformType:" + type);
				// The cast throws if the panel is not a StartPanel, and the catch below handles
				// it. The login item is notified only when both the panel and the item exist.
				StartPanel startPanel =  (StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel);
				if(startPanel != null && startPanel.GetLoginItem() != null){
					startPanel.GetLoginItem().OnLoginSDK();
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
			// Runs for all three states, but not after the early return or an exception.
			PanelManager.GetInstance().RefrushCurrentPanel();
		}catch (System.Exception err)
		{
			// Errors are logged and swallowed, so the SDK's callback never sees an exception.
			Debug.LogError("Share SDK GetUserInfoResultHandler Error：" + err.ToString());
		}
		
	}

	//授权结束后返回结果!
	private static void AuthResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		// Loading ends before the state is checked. A successful auth for Facebook, VKontakte or
		// Twitter chains a user-info request, so the cached user is filled by that later callback.
		// Other platforms only log.
		LoadingControl.GetInstance().EndLoading(0);
		if (state == cn.sharesdk.unity3d.ResponseState.Success) 
		{
			if (type == cn.sharesdk.unity3d.PlatformType.Facebook){
				Debug.Log("Login Facebook Success!");
				ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.Facebook);
			}
			else if (type == cn.sharesdk.unity3d.PlatformType.VKontakte){
				Debug.Log("Login VKontakte Success!");
				ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.VKontakte);
			}
			else if (type == cn.sharesdk.unity3d.PlatformType.Twitter) {
				Debug.Log("Login Twitter Success!");
				ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.Twitter);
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


	//拿到好友列表后的结果!
	private static void OnGetFriendsResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		if (state == cn.sharesdk.unity3d.ResponseState.Success) 
		{
			MonoBehaviour.print ("get friend list result :");
			MonoBehaviour.print (MiniJSON.jsonEncode(result));
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail) 
		{
			// Failure keys here are "stack" and "msg", not the "error_code"/"error_msg" read by
			// the share and auth handlers.
			MonoBehaviour.print( "fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
			
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) 
		{
			MonoBehaviour.print ("cancel !");
		}
	}

	//关注某个好友
	private static void OnFollowFriendResultHandler (int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
	{
		// Only logs; no state or UI changes.
		if (state == cn.sharesdk.unity3d.ResponseState.Success) 
		{
			MonoBehaviour.print ("Follow friend successfully !");
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail) 
		{
			MonoBehaviour.print( "fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
			
		} 
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel) 
		{
			MonoBehaviour.print ("cancel !");
		}
	}

	/// <summary>
	/// Returns the same instance for a given type on every call, so changes made by callers persist
	/// in userList.
	/// </summary>
	public static ShareSDKUser GetShareSDKUser(cn.sharesdk.unity3d.PlatformType type){
		
		if (!userList.ContainsKey(type)) {
			ShareSDKUser user = new ShareSDKUser();
			user.platformType = type;
			userList.Add(type, user);
		} 
		return userList [type];
	}


	public static bool IsLoginSDK(cn.sharesdk.unity3d.PlatformType type)
	{
		ShareSDKUser user = GetShareSDKUser (type);
		// Needs both the flag and a non-empty token; a user marked logged in with an empty token
		// still counts as not logged in.
		if (user.isLogin && !string.IsNullOrEmpty(user.token)) {
			return true;
		}
		return false;
	}
}
