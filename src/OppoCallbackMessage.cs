/*
 * Keeps one persistent object that receives JSON callbacks and sends each to a handler by
 * callbackType. Every handler reads its fields straight from the top-level JSON object. A
 * successful login chains into a user-info request, and the returned ssoid and token are passed to
 * OppoGameSdk.OnGetUserInfo. Logout clears them with empty strings, then starts a re-login if a
 * player exists. A cancelled forced upgrade exits the game, and a failed payment shows a tip and
 * clears the recharge flag.
 */
using UnityEngine;
using System;
using LitJson;

public class OppoCallbackMessage : MonoBehaviour
{

    private static OppoCallbackMessage instance;


    // Use this for initialization
    void Start()
    {
        // The first instance is kept across scene loads; later copies destroy themselves.
        if (instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    #region Callback

    //gameObject:OppoGameSdkManager
    public void OnOppoGameSdkCallback(string jsonstr)
    {
        log("OnOppoGameSdkCallback message received, length=" + (jsonstr == null ? 0 : jsonstr.Length));
        // Only the length is logged on entry; a missing callbackType or code throws at the casts
        // below.
        JsonData json = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)json["callbackType"];
        int code = (int)json["code"];

        switch (callbackType)
        {
            case "Login":
                // The whole object is passed, since handlers read fields such as ssoid and token
                // from the top level.
                OnLoginResult(code, json);
                break;
            case "GetUserInfo":
                OnGetUserInfo(code, json);
                break;
            case "UserLoginOut":
                OnUserLoginOut();
                break;
            case "ForceUpgradeCancel":
                OnForceUpgradeCancel();
                break;
            case "Pay":
                OnPayCallback(code, json);
                break;
        }
    }

    #endregion
    #region CallbackMethod  

    private void log(string msg)
    {
        print(msg);
    }


    private void OnLoginResult(int code, JsonData json)
    {
        // Code 1 requests user info and code 0 shows tip 65023; any other code does nothing.
        if (code == 1)//oppo游戏比较垃圾，所以省略验证失败那部分了！
        {
            OppoGameSdk.getUserInfo();
        }
        else if (code == 0)
        {
            TipManager.GetInstance().ShowTip(65023);
        }
    }

    public void OnUserLoginOut()
    {
        // Empty strings clear the stored user before anything else runs.
        OppoGameSdk.OnGetUserInfo(string.Empty, string.Empty);
        // With a player loaded, re-login runs as a coroutine on GameManager; without one, only the
        // panel is refreshed.
        if (GameManager.GetInstance().GetPlayer() != null)
        {
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        }
        else
        {
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    public void OnForceUpgradeCancel()
    {
        AccountControl.GetInstance().Exit();
    }

    private void OnGetUserInfo(int code, JsonData json)
    {
        log(String.Format("OppoCallbackMessage - OnGetUserInfo: code={0}", code));
        if (code == 1)//成功获取UserInfo
        {
            // Both fields must be top-level strings, or the cast throws.
            string ssoid = (string)json["ssoid"];
            string token = (string)json["token"];

            OppoGameSdk.OnGetUserInfo(ssoid, token);
        }
        else
        {
            log(String.Format("Failed GetUserInfo, code={0}", code));
            string msg = (string)json["content"];
        }
    }

    //-6取消购买，-2商品信息查找错误，-3体力不足，-10密钥错误，1购买成功
    private void OnPayCallback(int code, JsonData jsonOrder)
    {
        log(String.Format("OppoCallbackMessage - OnPayCallback: code={0}", code));
        // Success does nothing here; every other code, a cancel included, shows tip 41025 and
        // clears the recharge flag.
        if (code == 1)
        {

        }
        else
        {
            TipManager.GetInstance().ShowTip(41025);
            GameManager.IsChongZhi = false;
        }
    }

    #endregion
}
