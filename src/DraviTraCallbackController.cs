/*
 * Handles the FB-channel JSON callbacks forwarded by DraviTraCallbackMessage. OnGameSdkCallback
 * reads callbackType, code and data and passes them to one handler per type. A successful login
 * sets DraviTraConfig.logined and, when GameManager.isBDingFB is set, starts the binding flow in
 * DraviTraBdingFaceBook. Logout clears the flag and starts AccountControl's re-login.
 */
using UnityEngine;
using LitJson;

public class DraviTraCallbackController
{
	public static DraviTraLoginType loginType;
	
	public static void OnGameSdkCallback(string jsonstr)
	{
		log("DraviTraCallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);
		
		JsonData jd = JsonMapper.ToObject(jsonstr);
		// callbackType must be a JSON string and code a JSON int for these LitJson casts to
		// succeed; a type with no matching case is ignored.
		string callbackType = (string)jd["callbackType"];
		int code = (int)jd["code"];
		JsonData data = jd["data"];

		switch (callbackType)
		{
			case DraviTraConfig.Login:
				// For Login the data field is cast to string, so the SDK must send it as a JSON
				// string.
				OnLoginResult(code, (string)data);
				break;
			case DraviTraConfig.InitSDK:
                OnInitResult();
				break;
			case DraviTraConfig.Logout:
                OnLogout(code, data);
				break;
            case DraviTraConfig.SharePicture:
                OnSharePicture(code, data);
                break;
            
		}
	}

    static void OnInitResult() {
        log("FaceBook init success");
        DraviTraGameSDK.getFBOpenLogger();
    }
	
	private static void OnLoginResult(int code, string msg)
	{


		
		log(string.Format("DraviTraCallbackMessage - OnLoginResult: code={0}, msg={1}", code, msg));
		if (code==0) {
			string token = FaceBookSdk.getAccessToken();
			
			log ("login succeeded");
			
			DraviTraConfig.logined = true;

            // The binding flow starts only when GameManager.isBDingFB is set; a plain login just
            // refreshes the panel.
            if (GameManager.GetInstance().isBDingFB) {
                log("login isBDingFB");
                DraviTraBdingFaceBook.Getinstance().loginFBtoBding();
            }

            PanelManager.GetInstance().RefrushCurrentPanel();
		} else {

			log(string.Format("Failed login, code={0}, msg={1}", code, msg));
		}

        PanelManager.GetInstance().RefrushCurrentPanel();
	}


	

	private static void OnLogout(int code, JsonData msg)
	{
		log(string.Format("OnLogout: code={0}, msg={1}", code, msg));
		
		DraviTraConfig.logined = false;
		GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();

	}

    private static void OnSharePicture(int code, JsonData msg) {
        // Loader 1 is hidden before the code is checked, so it closes on both success and failure.
        LoadingControl.GetInstance().EndLoading(1);

        if (code == 0) {
            log("FB Share Picture Sucess");
            TipManager.GetInstance().ShowTip(1645, null, null, null, null);
            ShareManager.GetInstance().OnShared();
        } else {
            TipManager.GetInstance().ShowTip(1646, null, null, null, null);
            //分享失败
            log("FB Share Picture Fail");
        }
    }




    static void log(string msg)
	{
		Debug.Log(msg);
	}


}
