/*
 * Handles the account side of the client: it maps the build's channel to a release region and a
 * reported channel number, finds server entries, and waits for the logic-server connection by
 * polling. It also posts HTTP forms to the login server for tracking points, the review-mode flag,
 * account deletion and the channel logins. Each channel login builds the shared form in
 * NewChannelLoginForm, adds its own credentials and hands the reply to OnChannelLogin.
 * OnChannelLogin parses the comma-separated reply into udid, account.id, mess, the GM flag, the
 * binding data and uri, then either runs LoginLoginServer or only refreshes the current panel. The
 * loading indicator started by a login is ended by whichever branch finishes the flow. The
 * IEnumerator methods do nothing until they are run with StartCoroutine.
 */
using LitJson;
using UnityEngine;
using System;
using System.Collections;
using GameClientNet;

/// <summary>
/// 账号：地区、渠道号、逻辑服连接、重新登录、打点、审核标记、渠道角色数据、删号、MilaNor/啦啪登录、测试登录
/// </summary>
public partial class AccountControl : MonoBehaviour
{
    /// <summary>
    /// Path names appended to Config.LoginServerURL. They are public static fields, so other code
    /// can reassign them before a request is built.
    /// </summary>
    public static string SystemPointInterface = "handleSystemPoint";
    public static string ExamineSignInterface = "getExamineSign";

    /// <summary>
    /// 发行地区，由渠道决定
    /// </summary>
    public AreaType GetAreaType()
    {
        // Any channel without a case here falls through to AreaType.China. For example, Android_VK
        // gives Russian and Android_EFun gives Germany.
        switch (Channel)
        {
            case ChannelType.Android_RusChengYou:
            case ChannelType.Android_FaceBook:
            case ChannelType.Android_VK:
            case ChannelType.Android_Fenvevia:
            case ChannelType.Android_RusPrivaLor:
            case ChannelType.Android_EvsaRel:
                return AreaType.Russian;
            case ChannelType.Europe_Fenvevia:
                return AreaType.Europe;
            case ChannelType.Android_DraviTra:
            case ChannelType.Android_DraviTraFB:
                return AreaType.America;
            case ChannelType.Android_FenviTo:
                return AreaType.Formosa;
            case ChannelType.Android_LanGang:
            case ChannelType.Android_CyreVo:
                return AreaType.Korea;
            case ChannelType.Android_EFun:
                return AreaType.Germany;
            default:
                return AreaType.China;
        }
    }

    /// <summary>
    /// 上报给服务器的渠道号
    /// </summary>
    public static int GetCustomChannel()
    {
        // The enum's numeric value is sent as an int here, while NewChannelLoginForm sends it as a
        // short written out as a string.
        return (int)Channel;
    }

    /// <summary>
    /// Linear search of serList that returns the first entry with a matching Logicid. It returns
    /// null when none matches, and SetExtData allows for that.
    /// </summary>
    public ServerInfo GetServerInfo(int logicId)
    {
        foreach (ServerInfo info in serList)
        {
            if (info.Logicid == logicId)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// 连接逻辑服务器，最多等待 timeOut 个 50 毫秒
    /// </summary>
    public IEnumerator ConnectServer(string host, ushort port, int timeOut)
    {
        // Connect only starts the attempt. The loop then polls Connecting every 0.05 s and stops
        // when it clears or after timeOut rounds, so a timeOut of 100 waits at most about 5 s and
        // 0 does not wait at all. The outcome is only logged, so callers must check NetManager's
        // Connected themselves.
        NetManager.GetInstance().Connect(host, port);
        for (int i = 0; i < timeOut && NetManager.GetInstance().Connecting; i++)
        {
            yield return new WaitForSeconds(0.05f);
        }
        Debug.Log("ConnectServer " + host + ":" + port + " connected=" + NetManager.GetInstance().Connected);
    }

    /// <summary>
    /// 登录返回的绑定信息：第 6 项为绑定校验 token，第 7 项起为已绑定的渠道号
    /// </summary>
    void GetBangdingInfo(string[] strList)
    {
        // The list is cleared first so that channels bound by a previous login do not remain.
        // BangdingToken is not cleared, so a reply with six fields or fewer leaves the old token
        // in place.
        BdingChannel.Clear();
        if (strList.Length > 6)
        {
            BangdingToken = strList[6];
        }
        for (int i = 7; i < strList.Length; i++)
        {
            int bdChannel;
            // Fields that are not numeric or are not positive are skipped. For example, the tail
            // "tok,3,abc,0,5" after index 5 gives the token "tok" and the channels [3, 5].
            if (int.TryParse(strList[i], out bdChannel) && bdChannel > 0)
            {
                BdingChannel.Add(bdChannel);
            }
        }
    }

    /// <summary>
    /// 记住登录过的账号（最近的排在第 0 位），供开始界面的账号列表选择
    /// </summary>
    void SaveUserInfo(string name, string password)
    {
        // Each slot's old value is pushed into the next slot, one step down the list. With slots
        // [A,B,C], saving B gives [B,A,C]; saving a new D gives [D,A,B], and C is dropped once
        // SaveUserCount is reached. A name that is saved again takes the new password.
        string prevName = name;
        string prevPassword = password;
        for (int i = 0; i < Config.SaveUserCount; i++)
        {
            string curName = PlayerPrefs.GetString("loginName" + i, string.Empty);
            string curPassword = PlayerPrefs.GetString("loginPassword" + i, string.Empty);
            PlayerPrefs.SetString("loginName" + i, prevName);
            PlayerPrefs.SetString("loginPassword" + i, prevPassword);
            // The shift stops at the first empty slot, or at the slot that held the old copy of
            // this name. That old copy has just been overwritten, so the name is never stored
            // twice.
            if (string.IsNullOrEmpty(curName) || curName.Equals(name))
            {
                break;
            }
            prevName = curName;
            prevPassword = curPassword;
        }
        // Writes the changed keys to disk.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 向登录服务器上报打点（登录流程、新手战斗、客户端错误等）
    /// </summary>
    public IEnumerator ApplySendSystemPoint(int point, string info)
    {
        // Fire-and-forget report keyed by udid, currentServerId and the device id. The reply text
        // is ignored and a transport error is only logged.
        WWWForm form = new WWWForm();
        form.AddField("account_id", udid.ToString());
        form.AddField("point", point);
        form.AddField("info", info);
        form.AddField("channel", GetCustomChannel());
        form.AddField("logicid", currentServerId);
        form.AddField("idfa", GameManager.GetDeviceID());
        WWW www = new WWW(Config.LoginServerURL + SystemPointInterface, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("ApplySendSystemPoint " + point + " error : " + www.error);
        }
    }

    /// <summary>
    /// 向登录服务器查询本包是否处于审核模式；失败时弹出可重试的提示
    /// </summary>
    public IEnumerator GetExamineSign(uint accountId, string mess)
    {
        // The flag is reset so that code polling isGetExamineSign waits for this request.
        isGetExamineSign = false;
        WWWForm form = new WWWForm();
        form.AddField("account_id", accountId.ToString());
        form.AddField("channel", GetCustomChannel());
        form.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        form.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        form.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        WWW www = new WWW(Config.LoginServerURL + ExamineSignInterface, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            // On a transport error the loading indicator is closed and a retry tip is shown with
            // the same accountId and mess. isGetExamineSign stays false and isExamineMode keeps
            // its old value.
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowNoReconnectionTip(accountId, mess);
            yield break;
        }
        // Only the first comma field counts, after trimming the ends. "1,abc" turns review mode
        // on, while "0" or anything else turns it off.
        isExamineMode = www.text.Trim().Split(',')[0] == "1";
        isGetExamineSign = true;
    }

    /// <summary>
    /// 向渠道 SDK 上报角色数据（createRole / enterServer / levelUp）
    /// </summary>
    public void SetExtData(string dataType)
    {
        // With no player logged in, nothing is reported.
        Player player = GameManager.GetInstance().GetPlayer();
        if (player == null)
        {
            return;
        }
        ServerInfo server = GetServerInfo(currentServerId);
        // A server missing from serList is reported with an empty zone name.
        string serverName = server != null ? server.Logicname : string.Empty;
        JsonData data = new JsonData();
        data["type"] = dataType;
        data["roleId"] = player.id.ToString();
        data["roleName"] = player.name;
        data["roleLevel"] = player.level.ToString();
        data["zoneId"] = currentServerId.ToString();
        data["zoneName"] = serverName;
        // The JSON is built for every channel, but only some SDK calls take it. Others take single
        // fields, and any channel without a case reports nothing.
        string dataStr = data.ToJson();
        switch (Channel)
        {
            case ChannelType.Android_Mzw:
                MzwSdk.submitExtendData(dataType, dataStr);
                break;
            case ChannelType.Android_Huawei:
                HuaweiSdk.submitExtendData(dataStr);
                break;
            case ChannelType.Android_Tencent:
                TencentSdk.submitExtendData(dataType, dataStr);
                break;
            case ChannelType.Android_YouLong:
                YouLongGameSDK.submitExtendData(player.id.ToString(), player.name, currentServerId.ToString());
                break;
            case ChannelType.Android_Oppo:
                OppoGameSdk.submitExtendData(serverName, player.name, player.level.ToString());
                break;
            case ChannelType.Android_Vivo:
                VivoGameSdk.submitExtendData(player.id.ToString(), player.level.ToString(), currentServerId.ToString(), player.name, serverName);
                break;
        }
    }

    /// <summary>
    /// 断开逻辑服，回到开始界面重新登录（切换账号、渠道登出、删号后）
    /// </summary>
    public IEnumerator ReLogin()
    {
        // IsRelogining stays true for the whole teardown and reload. It is cleared only if the
        // coroutine runs to its end.
        IsRelogining = true;
        // The connection is closed before the player is cleared.
        NetManager.GetInstance().CloseNet();
        GameManager.GetInstance().ClearPlayer();
        if (GuidePanel.GetInstance() != null)
        {
            // The guide panel is destroyed only when an instance exists.
            NGUITools.Destroy(GuidePanel.GetInstance().gameObject);
        }
        // ClearAndUnLoad runs on GameManager's coroutine runner, and this waits for it to finish
        // before the scene changes.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));
        // Waits until the "Login" scene has finished loading, so the start panel is shown in the
        // new scene.
        yield return Application.LoadLevelAsync("Login");
        PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
        IsRelogining = false;
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Exit()
    {
        if (GameManager.GetInstance().GetPlayer() != null)
        {
            // The one-off notification is scheduled only when a player is logged in.
            NotificationManager.GetInstance().StartOnceNotification();
        }
        OnExit();
    }

    /// <summary>
    /// 渠道 SDK 确认退出后关闭连接并退出
    /// </summary>
    public void OnExit()
    {
        NetManager.GetInstance().CloseNet();
        Application.Quit();
    }

    /// <summary>
    /// 删除账号：登录服务器删号成功后通知逻辑服，逻辑服回复后重新登录
    /// </summary>
    public IEnumerator DelAccount()
    {
        // The indicator is closed right after the reply arrives, before any branch runs.
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm form = new WWWForm();
        form.AddField("account_id", udid.ToString());
        // mess is the value stored by the last successful login.
        form.AddField("mess", mess);
        form.AddField("channel", GetCustomChannel());
        WWW www = new WWW(Config.LoginServerURL + Config.HandleDelete, form);
        yield return www;
        LoadingControl.GetInstance().EndLoading(1);
        if (!string.IsNullOrEmpty(www.error))
        {
            // A transport error shows a generic tip. A success is signalled by the same status
            // constant the login reply uses for a new user.
            TipManager.GetInstance().ShowTip(22);
        }
        else if (www.text.Split(',')[0] == Regist_Succeed_New_User)
        {
            // Every saved slot holding the current login name is blanked, along with the
            // current-login keys. The blanked slot becomes an empty entry, and SaveUserInfo's
            // shifting stops at empty entries.
            string name = PlayerPrefs.GetString("loginName", string.Empty);
            for (int i = 0; i < Config.SaveUserCount; i++)
            {
                if (PlayerPrefs.GetString("loginName" + i, string.Empty).Equals(name))
                {
                    PlayerPrefs.SetString("loginName" + i, string.Empty);
                    PlayerPrefs.SetString("loginPassword" + i, string.Empty);
                }
            }
            PlayerPrefs.SetString("loginName", string.Empty);
            PlayerPrefs.SetString("loginPassword", string.Empty);
            PlayerPrefs.Save();
            PlayerAction.GetInstance().DelAccount();
        }
        else
        {
            // Any other status goes to ShowLoginError, which shows its tip and ends the loading
            // again.
            ShowLoginError(www.text.Split(',')[0]);
        }
    }

    /// <summary>
    /// MilaNor 账号登录
    /// </summary>
    public IEnumerator LoginSJ(string name, string password, int logicid, bool loginLogicServer)
    {
        // The loading started here is ended by OnChannelLogin's branches or by the logic-server
        // login.
        LoadingControl.GetInstance().StartLoading(1);
        WWWForm loginForm = NewChannelLoginForm(logicid);
        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        account.name = name;
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceSJ, loginForm);
        yield return loginWWW;
        // The credentials are stored whenever the HTTP request itself succeeds, before the status
        // field is checked, so they are also stored when the status is an error.
        if (string.IsNullOrEmpty(loginWWW.error))
        {
            PlayerPrefs.SetString("loginName", name);
            PlayerPrefs.SetString("loginPassword", password);
        }
        yield return StartCoroutine(OnChannelLogin(loginWWW, logicid, loginLogicServer));
    }

    /// <summary>
    /// MilaNor 的 FaceBook 账号登录
    /// </summary>
    public IEnumerator LoginFaceBookSJ(string accessToken, int logicid)
    {
        // This login always continues to the logic server, because OnChannelLogin is passed true.
        LoadingControl.GetInstance().StartLoading(1);
        WWWForm loginForm = NewChannelLoginForm(logicid);
        loginForm.AddField("accessToken", accessToken);
        account.name = this.name;
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFBSJ, loginForm);
        yield return loginWWW;
        yield return StartCoroutine(OnChannelLogin(loginWWW, logicid, true));
    }

    /// <summary>
    /// 啦啪账号登录
    /// </summary>
    public IEnumerator LoginLanGang(string uid, string token, int logicid, string mac, string channelCode, bool loginLogicServer)
    {
        // Adds this channel's token, uid, client type and MAC to the shared form.
        LoadingControl.GetInstance().StartLoading(1);
        WWWForm loginForm = NewChannelLoginForm(logicid);
        loginForm.AddField("token", token);
        loginForm.AddField("un", uid);
        loginForm.AddField("clienttype", channelCode);
        loginForm.AddField("mac", mac);
        account.name = this.name;
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceLanGang, loginForm);
        yield return loginWWW;
        yield return StartCoroutine(OnChannelLogin(loginWWW, logicid, loginLogicServer));
    }

    /// <summary>
    /// 测试包：不经登录服务器，以账号 id 直接登录逻辑服务器
    /// </summary>
    public IEnumerator TestLogin(string ip, ushort port, uint accountId)
    {
        udid = accountId;
        account.id = accountId;
        mess = string.Empty;
        uri = new Uri("http://" + ip + ":" + port);
        yield return StartCoroutine(LoginLoginServer());
    }

    /// <summary>
    /// Fields common to every channel login: the three client version parts, the chosen logic
    /// server, the channel, the device id and the platform id.
    /// </summary>
    WWWForm NewChannelLoginForm(int logicid)
    {
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        return loginForm;
    }

    /// <summary>
    /// 渠道登录的回复：状态,账号id,逻辑服地址:端口,mess[,gm[,..,绑定token[,绑定渠道...]]]
    /// </summary>
    IEnumerator OnChannelLogin(WWW loginWWW, int logicid, bool loginLogicServer)
    {
        // A transport error ends loading, shows a tip and returns before logicid is stored.
        if (!string.IsNullOrEmpty(loginWWW.error))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        // The chosen logic server is saved as soon as the HTTP request succeeds, whatever status
        // follows.
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        // For a success the reply needs at least four fields. uint.Parse and byte.Parse throw on a
        // malformed number, and a shorter reply throws on indexing.
        string[] strList = loginWWW.text.Split(',');
        switch (strList[0])
        {
            case Regist_Succeed_New_User:
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                mess = strList[3];
                if (strList.Length > 4)
                {
                    // The GM flag, field 4, is optional. Without it account.isGM keeps its
                    // previous value.
                    account.isGM = byte.Parse(strList[4]);
                }
                GetBangdingInfo(strList);
                IsLoginSdk = true;
                uri = new Uri("http://" + strList[2]);
                // When loginLogicServer is false, the session data is kept for a later step and
                // only the current panel is refreshed.
                if (loginLogicServer)
                {
                    yield return StartCoroutine(LoginLoginServer());
                }
                else
                {
                    PanelManager.GetInstance().RefrushCurrentPanel();
                    LoadingControl.GetInstance().EndLoading(1);
                }
                break;
            default:
                // Every status other than the two success codes is treated as an error.
                ShowLoginError(strList[0]);
                break;
        }
    }

    void ShowLoginError(string status)
    {
        // Each known status maps to a tip. An unknown status shows no tip, but the loading
        // indicator is still ended below.
        switch (status)
        {
            case Account_Not_Exist:
            case Password_Not_Correct:
                TipManager.GetInstance().ShowTip(21);
                break;
            case Account_Locked:
                TipManager.GetInstance().ShowTip(20078);
                break;
            case Data_Ex:
                TipManager.GetInstance().ShowTip(20074);
                break;
            case Ser_Ex:
                // This case shows a version-error tip built from a config string instead of a
                // numbered tip.
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                break;
            case Account_Check_Error:
                TipManager.GetInstance().ShowTip(20082);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                break;
        }
        LoadingControl.GetInstance().EndLoading(1);
    }
}
