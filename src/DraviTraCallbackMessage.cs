/*
 * Receives SDK callback strings on a MonoBehaviour that persists across scenes and routes each one
 * by the DraviTraChannel number in its JSON. FB callbacks go to DraviTraCallbackController, and
 * GooglePay callbacks go to DraviTraGooglePayCallbackController.
 */
using UnityEngine;
using LitJson;

public class DraviTraCallbackMessage : MonoBehaviour
{
	private static DraviTraCallbackMessage instance;

/// <summary>
/// Keeps only the first instance: any later copy destroys its own GameObject, and the kept one
/// survives scene loads.
/// </summary>
void Start()
{
    if (instance != null)
    {
        Destroy(this.gameObject);
    }
    else {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
}

	public void OnGameSdkCallback(string jsonstr)
	{
                log("  login succes >>>>>>> &&&&&&&&&&&&&&&&&&&&&&&" );
        JsonData jd = JsonMapper.ToObject(jsonstr);
		int channel = (int)jd["DraviTraChannel"];
		string callbackType = (string)jd["callbackType"];
		int code = (int)jd["code"];
		JsonData data = jd["data"];

        log("  login succes >>>>>>> ----------------------");
        // The full JSON string is forwarded unchanged; a channel other than FB or GooglePay
        // matches no case and is dropped.
        switch ((DraviTraChannel)channel)
		{
		case DraviTraChannel.FB:
			DraviTraCallbackController.OnGameSdkCallback(jsonstr);
                log (" FB  login succes >>>>>>> *********************");
			break;
		case DraviTraChannel.GooglePay:
			DraviTraGooglePayCallbackController.GetInstance().OnGameSdkCallback(jsonstr);
                        log (" Google   Pay   succes >>>>>>> %%%%%%%%%%%%%%");
			break;
		}
	}


	static void log(string msg)
	{
                UnityEngine.Debug.Log(msg);
	}

}
