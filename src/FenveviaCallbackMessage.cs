/*
 * Receives JSON messages from the Android SDK and routes them by callbackType. The handlers update
 * the login flag in AccountControl, finish a pending binding through RussCallbackMessage, and
 * refresh the current panel.
 */
using LitJson;
using UnityEngine;

public class FenveviaCallbackMessage : MonoBehaviour
{
	/// <summary>
	/// Expects callbackType as a string, code as an int, and a data field. For a Login message,
	/// data must be a string. Unrecognized callback types are ignored.
	/// </summary>
	public static void OnGameSdkCallback(string jsonstr)
    {
        log("OnGameSdkCallback message: jsonstr=" + jsonstr);
		JsonData jd = JsonMapper.ToObject(jsonstr);
		string sdkCallbackType = (string)jd["callbackType"];
		int code = (int)jd["code"];
		JsonData data = jd["data"];
		switch (sdkCallbackType)
		{
			case "Login":
				OnLoginResult(code, (string)data);
				break;
			case "InitSDK":
				OnInitResult();
				break;
			case "Logout":
				OnLogout(code, data);
				break;
			case "Binding":
				OnBinding(code, data);
				break;
		}
    }

	private static void OnInitResult()
	{
		log("Init sucess");
	}

	private static void OnLoginResult(int code, string msg)
    {
		log(string.Format("OnLoginResult: code={0}, msg={1}", code, msg));
		if (code == 0)
        {
			string token = FenveviaSdk.getAccessToken();
			
			// A success code with no token is treated as an incomplete login, so login restarts
			// instead of the user being marked as signed in.
			if (string.IsNullOrEmpty(token))
            {
                FenveviaSdk.login();
			}
            else
            {
				log("login succeeded");
				// 登录成功
				AccountControl.GetInstance().IsLoginSdk = true;
				if (RussCallbackMessage.IsBangDing)
                {
					RussCallbackMessage.IsBangDing = false;
					GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().LoginFenvevia(FenveviaSdk.getAccessToken(), AccountControl.instance.currentServerId));
				}

			}
		}
        else
        {
			log(string.Format("Failed login, code={0}, msg={1}", code, msg));
		}
		// Cleared after a failed login, so a pending bind is dropped when login fails; a
		// restarted login keeps it pending.
		if (code != 0)
		{
			RussCallbackMessage.IsBangDing = false;
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	private static void OnLogout(int code, JsonData msg)
	{
		AccountControl.GetInstance().IsLoginSdk = false;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	private static void OnBinding(int code, JsonData msg)
	{
	}

	private static void log(string msg)
    {
        Debug.Log(msg);
    }
}
