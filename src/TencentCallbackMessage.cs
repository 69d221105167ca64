/*
 * Receives the account and payment service's results as one JSON string, reads its type, code and
 * payload, and sends them to a matching handler. Login copies the session fields into
 * TencentConfig, then asks for the player's profile, which comes back later through the same entry
 * as a PersonInfo message. Handlers share static state with the rest of the game: TencentConfig,
 * UCConfig, TencentSdk.tencentPersonInfo and GameManager.IsChongZhi. One instance lives across
 * scene loads, and any later copy removes itself in Start.
 */
using LitJson;
using UnityEngine;
using System;

public class TencentCallbackMessage : MonoBehaviour
{
    private static TencentCallbackMessage instance;

    /// <summary>
    /// The first instance is kept and marked to survive scene changes; any later copy destroys its
    /// own GameObject, so each callback is handled once.
    /// </summary>
    private void Start()
    {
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

    /// <summary>
    /// Expects an object such as {"callbackType":"Pay","code":0,"data":0}; the payload type depends
    /// on the callback: an object for Login, PersonInfo and AutoLoginFailed, a string for Logout
    /// and ExitSDK, an int for Pay, and a mismatched type makes the cast throw.
    /// </summary>
    public void OnTencentGameSdkCallback(string jsonstr)
    {
        log("TencentCallbackMessage - OnTencentGameSdkCallback message received");
        JsonData json = JsonMapper.ToObject(jsonstr);
        string cbType = (string)json["callbackType"];
        int code = (int)json["code"];
        JsonData data = json["data"];

        // A callbackType with no matching case is ignored.
        switch (cbType)
        {
            case "Login":
                OnLoginResult(code, data);
                break;

            case "Logout":
                OnLogout(code, (string)data);
                break;

            case "PersonInfo":
                OnGetPersonInfo(code, data);
                break;

            case "Pay":
                OnPayCallback(code, (int)data);
                break;

            case "ExitSDK":
                OnExitSDK(code, (string)data);
                break;

            case "AutoLoginFailed":
                OnAutoLoginFailed(code, data);
                break;

        }
    }
      
    //初始化监听器
    private void OnInitResult(int code, string msg)
    {
        log(String.Format("UCCallbackMessage - OnInitResult: code={0}, msg={1}", code, msg));
        // Success only sets the UC init flag; on failure the start panel is shown again with toast
        // 101.
        if (code == 0)
        {
            log("init succeeded");
            UCConfig.inited = true;
        }
        else
        {
            log(String.Format("Failed initing UC game sdk, code={0}, msg={1}", code, msg));
            
            PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
            TencentSdk.ShowToast(101);
        }
    }

    //登录操作监听器
    private void OnLoginResult(int code, JsonData data)
    {
        log(String.Format("TencentCallbackMessage - OnLoginResult: code={0}, msg={1}", code, data));
        // Codes 0 and 2005 are both treated as a successful login; every session key is read from
        // data, so the payload must carry all of them.
        if (code == 0 || code == 2005)
        {
            TencentConfig.openId = (string)data["openId"];
            TencentConfig.openKey = (string)data["openKey"];
            TencentConfig.sessionId = (string)data["sessionId"];
            TencentConfig.sessionType = (string)data["sessionType"];
            TencentConfig.pf = (string)data["pf"];
            TencentConfig.pfKey = (string)data["pfKey"];
            TencentConfig.platform = (int)data["platform"];
            TencentConfig.pay_token = (string)data["pay_token"];
            TencentConfig.access_token = (string)data["access_token"];
            // Set only after all fields are copied, so if any read fails, this call does not mark
            // the session as logged in.
            TencentConfig.logined = true;

            // The profile arrives later as a PersonInfo callback and is stored by OnGetPersonInfo.
            TencentSdk.getPersonInfo();

            StartPanel startPanel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
            if (startPanel != null)
            {
                startPanel.HideTencentSwitchPlatform();
            }
            else
            {
                print("GET 'StartPanel' NULL");
            }

            // The chongZhiController getter dereferences the player, so the token is applied only
            // when a player already exists.
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                chongZhiController.ApplyTencentUserToken();
            }
            // The current panel is refreshed after success and after an unrecognised failure code,
            // but not after 2000 or 2001, which each show their own tip.
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else if (code == 2000)
        {
            TipManager.GetInstance().ShowTip(41051);
        }
        else if (code == 2001)
        {
            TipManager.GetInstance().ShowTip(41052);
        }
        else
        {
            log(String.Format("Failed login, code={0}, msg={1}", code, data));
            
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    //注销操作监听器
    private void OnLogout(int code, string msg)
    {
        log(String.Format("UCCallbackMessage - OnLogout: code={0}, msg={1}", code, msg));
        if (code == 0)
        {
            // Logout clears the login flag kept in UCConfig and removes the floating button before
            // relogin starts.
            UCConfig.logined = false;
            TencentConfig.logined = false;

            //销毁悬浮按钮
            UCGameSdk.destroyFloatButton();

			// The relogin coroutine runs on GameManager, so its lifetime follows GameManager's
			// object rather than this one.
			GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
            
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            log(String.Format("unknown error: code={0}, msg={1}", code, msg)); 
        }
    }

    private void OnGetPersonInfo(int code, JsonData data)
    {
        log(String.Format("TencetnCallbackMessage - OnGetPersonInfo: code={0}, msg={1}", code, data));
        
        string nickName = (string)data["nickName"];
        string openid = (string)data["openId"];

        // Each call replaces the stored profile; its openId comes from the profile payload, apart
        // from TencentConfig.openId set at login.
        TencentSdk.tencentPersonInfo = new PersonInfo() {
            nickName = nickName,
            openId = openid,
        };
        if (TencentSdk.tencentPersonInfo == null) {
            log("TencentSdk.tencentPersonInfo is null");
        } else {
            log(TencentSdk.tencentPersonInfo.openId);
        }
    }

    private void OnAutoLoginFailed(int code, JsonData data)
    {
        log(String.Format("TencetnCallbackMessage - OnAutoLoginFailed: code={0}, msg={1}", code, string.Empty));
        StartPanel startPanel = PanelManager.GetInstance().GetPanel(Config.StartPanel) as StartPanel;
        if (startPanel != null)
        {
            // Shows the platform switch again, undoing the HideTencentSwitchPlatform call made on
            // a successful login.
            startPanel.SetTencentSwitchPlatform();
        }
        else
        {
            print("GET 'StartPanel' NULL");
        }
    }

    //支付回调监听器
    private void OnPayCallback(int code, int state)
    {
        log(String.Format("UCCallbackMessage - OnPayCallback: code={0}", code));
        // The flag is cleared for every pay result, success or failure.
        GameManager.IsChongZhi = false;
		
        if (code == 0)
        {
            log(String.Format("UCCallbackMessage - Result Sucess state={0}", state));
            // Crediting needs both code 0 and state 0; for example code 0 with state 1 shows tip
            // 41025, the same tip as a non-zero code.
            if(state == 0){
                // The controller getter assumes a player exists at this point.
                chongZhiController.ApplyTencentChongZhi();
            }else{
                TipManager.GetInstance().ShowTip(41025);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(41025);
        }
    }

    //用户中心监听器
    private void OnUserCenter(int code, string msg)
    {
        log(String.Format("UCCallbackMessage - OnUserCenter: code={0}, msg={1}", code, msg));
        if (code == 0)
        {
            log("user closed the user center UI, backed to game UI");
        }
        else
        {
            log(String.Format("unknown error: code={0}, msg={1}", code, msg));
        }
    }

    //U点充值中心监听器
    private void OnUPointCharge(int code, string msg)
    {
        log(String.Format("UCCallbackMessage - OnUPointCharge: code={0}, msg={1}", code, msg));
        // These codes are only logged; no game state changes.
        if (code == -701)
        {
            log("user closed the user center UI, backed to game UI");
        }
        else if (code == -10)
        {
            log("not inited");
        }
        else if (code == -11)
        {
            log("not logined");
        }
        else
        {
            log(String.Format("unknown error: code={0}, msg={1}", code, msg));
        }
    }

    //数据上报监听器
    private void OnEnterUI(int code, string msg)
    {
        log(String.Format("UCCallbackMessage - OnEnterUI: code={0}, msg={1}", code, msg));
    }

    //是否为UC会员监听器
    private void OnIsUCVipResult(int code, bool isUCVip)
    {
        log(String.Format("UCCallbackMessage - OnIsUCVipResult: code={0}, isUCVip={1}", code, isUCVip));

        if (code == 0)
        {

        }
        else
        {
            log(String.Format("failed get whether or not current user is a UC VIP member: code={0}", code));
        }

    }

    //获取UC会员信息监听器
    private void OnGetUCVipInfoResult(int code, JsonData jsonUCVipInfo)
    {
        // ToJson runs before the code check, so the payload must be non-null even when the call
        // failed.
        log(String.Format("UCCallbackMessage - OnGetUCVipInfoResult: code={0}, data={1}", code, jsonUCVipInfo.ToJson()));


        if (code == 0)
        {
            int status = (int)jsonUCVipInfo["status"];
            int grade = (int)jsonUCVipInfo["grade"];
            string validFrom = (string)jsonUCVipInfo["validFrom"];
            string validTo = (string)jsonUCVipInfo["validTo"];
            log(string.Format("status={0}, grade={1}, validFrom={2}, validTo={3}", status, grade, validFrom, validTo));
            JsonData jsonPrivilegeList = jsonUCVipInfo["privilegeList"];

            // Each privilege entry must hold int enjoy and pId values; the loop only logs them.
            if (jsonPrivilegeList.IsArray)
            {
                int len = jsonPrivilegeList.Count;
                JsonData jsonPrivilege;
                int enjoy = 0;
                int pId = 0;
                for (int i = 0; i < len; ++i)
                {
                    jsonPrivilege = jsonPrivilegeList[i];
                    enjoy = (int)jsonPrivilege["enjoy"];
                    pId = (int)jsonPrivilege["pId"];
                    log(string.Format("privilege list[{0}]: enjoy={1}, pId={2}", i, enjoy, pId));
                }
            }
        }
        else
        {
            log(String.Format("failed get current user's UC VIP member info: code={0}", code));
        } 
    }

    //退出SDK的监听器
    private void OnExitSDK(int code, string msg)
    {
        log(String.Format("UCCallbackMessage - OnExitSDK: code={0}, msg={1}", code, msg));
        // Only -702 ends the game through AccountControl; every other exit code is logged and
        // ignored.
        if (code == -702)
        {
            AccountControl.GetInstance().OnExit();
        }
    }

    private void log(String msg)
    {
        // Output appears only when TencentConfig.isDebug is true; print writes to the Unity
        // console.
        if (TencentConfig.isDebug)
        {
            print(msg);
        }
    }

    private ChongZhiController chongZhiController
    {
        // Looked up again on every access; it throws when no player exists and yields null when
        // the ChongZhi handler is not a ChongZhiController.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.ChongZhi) as ChongZhiController; }
    }
}
