/*
 * Receives JSON callbacks from the vivo native SDK and routes them by callbackType to login or
 * payment handling. A successful login fills VivoConfig, sets logined, shows the float view and
 * refreshes the current panel. If a player already exists, it also starts a ReLogin. Non-success
 * payment results clear GameManager.IsChongZhi, and most of them show the SDK's msg as a tip.
 */
using LitJson;
using UnityEngine;

public class VivoCallbackMessage : MonoBehaviour {

    private static VivoCallbackMessage instance;

    // Use this for initialization
    void Start() {
        // Keeps one persistent copy. A later copy destroys its own GameObject, while the first one
        // is kept alive across scene loads.
        if (instance != null) {
            Destroy(this.gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void OnVivoGameSdkCallback(string jsonstr) {
        log("VivoCallbackMessage - OnVivoGameSdkCallback message: jsonstr=" + jsonstr);
        JsonData json = JsonMapper.ToObject(jsonstr);
        string callbackType = (string)json["callbackType"];
        int code = (int)json["code"];
        // Callback types other than Login and Pay fall through and are ignored.
        switch (callbackType) {
            case "Login":// 登录
                OnLoginResult(code, json);
                break;
            case "Pay":// 支付
                OnPayCallback(code, json);
                break;

        }
    }

    private void log(string msg) {
        print(msg);
    }

    private void OnLoginResult(int code, JsonData json) {

        if (code == 0) {
            VivoConfig.name = (string)json["name"];
            VivoConfig.openid = (string)json["openid"];
            VivoConfig.authtoken = (string)json["authtoken"];
            log("login succeeded: name=" + VivoConfig.name + ", openid=" + VivoConfig.openid);
            VivoConfig.logined = true;
            VivoGameSdk.showFloatView();
            PanelManager.GetInstance().RefrushCurrentPanel();
            // ReLogin runs only when a player object already exists, and the coroutine is hosted
            // on GameManager rather than on this object.
            if (GameManager.GetInstance().GetPlayer()!= null) {
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
            }
        } else {
            log(string.Format("Failed login, code={0}", code));
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }



    private void OnPayCallback(int code, JsonData jsonOrder) {
        log(string.Format("VivoCallbackMessage - OnPayCallback: code={0}", code));
        string msg = (string)jsonOrder["msg"];
        // Success (9000) does nothing here. Cancel (6001), fail (4006) and unknown codes show msg
        // and clear the flag, while Paying (6000) clears it without a tip.
        if (code == VivoStatusCode.PAYMENT_SUCCESS) {//PaySuccess
        } else if (code == VivoStatusCode.PAYMENT_ERROR_CANCEL) {//PayCanel
            TipManager.GetInstance().ShowFloatTip(msg);
            GameManager.IsChongZhi = false;
        } else if (code == VivoStatusCode.PayFail) {//PayFail
            TipManager.GetInstance().ShowFloatTip(msg);
            GameManager.IsChongZhi = false;
        } else if (code == VivoStatusCode.Paying) {//Paying
            GameManager.IsChongZhi = false;
        } else {
            TipManager.GetInstance().ShowFloatTip(msg);
            GameManager.IsChongZhi = false;
        }


    }
}
