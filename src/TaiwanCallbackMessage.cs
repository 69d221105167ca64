/*
 * Keeps one persistent receiver for native SDK messages and sends each JSON message on to the
 * handler for its channel.
 */
using LitJson;
using UnityEngine;

public class TaiwanCallbackMessage : MonoBehaviour
{
    private static TaiwanCallbackMessage instance;
    void Start()
    {
        // A later instance destroys its own game object, so only the first receiver survives scene
        // loads and each message is handled once.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    public void OnGameSdkCallback(string jsonstr)
    {
        // The message must be JSON with integer RussChannel and code, a string callbackType and a
        // data field, or these reads fail. A channel outside the four cases is ignored, and each
        // handler gets the whole original string to parse itself.
        JsonData jd = JsonMapper.ToObject(jsonstr);
        int playchannel = (int)jd["RussChannel"];
        string callback = (string)jd["callbackType"];
        int code = (int)jd["code"];
        JsonData data = jd["data"];
        switch ((RussChannel)playchannel)
        {
            case RussChannel.FB:
                FaceBookCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case RussChannel.VK:
                VkCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case RussChannel.Fenvevia:
                FenveviaCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case RussChannel.GooglePlay:
                RussPayCallMessage.GetInstance().OnGameSdkCallback(jsonstr);
                break;
        }
    }
}
