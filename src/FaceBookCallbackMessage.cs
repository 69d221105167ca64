/*
 * Parses a JSON callback from the SDK with LitJson, reads callbackType and code, and dispatches on
 * the type: login result, logout, or picture share result. After any message, including unknown
 * types, it refreshes the current panel. A code of 0 means success in both handlers. A successful
 * login marks the account as logged into the SDK and reports a system point. If the binding flag
 * is set, it also starts the game-server login with the access token.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 接收 FaceBook SDK 的 JSON 回调（callbackType / code / data），按类型处理登录、登出、分享
/// </summary>
public class FaceBookCallbackMessage
{
	public static void OnGameSdkCallback(string jsonstr)
	{
		Debug.Log("FaceBookCallbackMessage: jsonstr=" + jsonstr);
		JsonData jd = JsonMapper.ToObject(jsonstr);
		string callbackType = (string)jd["callbackType"];
		int code = (int)jd["code"];
		switch (callbackType)
		{
			case RussConfig.Login:
				OnLoginResult(code);
				break;
			case RussConfig.Logout:
				AccountControl.GetInstance().IsLoginSdk = false;
				FaceBookSdk.isInLogin = false;
				break;
			case RussConfig.SharePicture:
				OnShareResult(code);
				break;
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public static void OnShareResult(int code)
	{
		if (code == 0)
		{
			TipManager.GetInstance().ShowTip(1645);
			ShareManager.GetInstance().OnShared();
		}
		else
		{
			// On failure, missionId is reset to 0 before the failure tip is shown.
			ShareManager.GetInstance().missionId = 0;
			TipManager.GetInstance().ShowTip(1646);
		}
	}

	private static void OnLoginResult(int code)
	{
		// isInLogin is cleared before the result is checked, so a failed login also ends the
		// waiting state.
		FaceBookSdk.isInLogin = false;
		string token = FaceBookSdk.getAccessToken();
		if (code != 0 || string.IsNullOrEmpty(token))
		{
			Debug.Log("FaceBook login failed, code=" + code);
			RussCallbackMessage.IsBangDing = false;
			return;
		}
		AccountControl.GetInstance().IsLoginSdk = true;
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(151, "FACEBOOK_CHANNEL_LOGIN_SUCCESS"));
		// The flag is cleared before the coroutine starts, so one binding request triggers at most
		// one server login.
		if (RussCallbackMessage.IsBangDing)
		{
			RussCallbackMessage.IsBangDing = false;
			GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().LoginFaceBook(token, AccountControl.instance.currentServerId));
		}
	}
}
