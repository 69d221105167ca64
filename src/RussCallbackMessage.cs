/*
 * Routes native SDK callbacks and runs the account login, registration and binding requests
 * against the login server from one persistent singleton component. OnGameSdkCallback reads the
 * channel number from each callback's JSON and hands the raw string on to the matching channel
 * handler. The token logins (LoginFaceBook, LoginVK, LoginFenvevia) and the password binding
 * (BindingFenvonex, optionally preceded by RegistAndBindingFenvonex) post a form, wait for a
 * comma-separated reply, and then store the account id in udid and the token in AccountControl's
 * BangdingToken. getBdinginfo then sends that stored udid and token to link the account to
 * AccountControl.udid. Because the coroutines share udid, the binding credentials and
 * CurBangdingChannel, the values getBdinginfo sends are whatever the last successful login or
 * binding left behind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using System.Linq;
public class RussCallbackMessage : MonoBehaviour {

    /// <summary>
    /// Account id from the last status 0 or 1 reply of BindingFenvonex; it is copied into udid and
    /// used in the player-list query.
    /// </summary>
    public uint bindingUdid;
    /// <summary>
    /// Account id taken from field 1 of the latest successful login or binding reply; getBdinginfo
    /// sends it as binding_account and, on success, copies it to AccountControl.udid.
    /// </summary>
    public uint udid;
    public static bool IsBangDing = false;
    /// <summary>
    /// Username stored on a successful binding or registration; getBdinginfo writes it to
    /// PlayerPrefs only when the bound channel is Android_Fenvevia.
    /// </summary>
    private  string bindingName = string.Empty;
    /// <summary>
    /// Password kept alongside bindingName and saved under the same Android_Fenvevia condition.
    /// </summary>
    private  string bindingPassward = string.Empty;
    /// <summary>
    /// The first component whose Start runs; any later copy destroys its own GameObject.
    /// </summary>
    private static RussCallbackMessage instance;
    /// <summary>
    /// Channel of the account being bound. LoginFaceBook and LoginVK send it as customChannel,
    /// BindingFenvonex overwrites it, and getBdinginfo records it once the binding succeeds.
    /// </summary>
    public ChannelType CurBangdingChannel = ChannelType.Android_FaceBook;
    // Use this for initialization  
    void Start()
    {
        // Singleton guard: a duplicate destroys its whole GameObject and returns, so instance
        // keeps pointing at the first survivor.
        if (instance != null)
        {
            UnityEngine.Object.Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
            // Keeps the surviving instance across scene loads, so its fields and running
            // coroutines outlive the scene that created it.
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }
        ChannelType ba = ChannelType.Android_FaceBook;
    }


    /// <summary>
    /// Returns null until some instance has run Start, so any caller that runs earlier gets null.
    /// </summary>
    public static RussCallbackMessage GetInstance()
    {

        return instance;
    }
    
    /// <summary>
    /// Callback entry point. It expects a JSON object with integer RussChannel and code, a string
    /// callbackType and a data member. Only the channel decides the route. The whole original
    /// string is forwarded, so each handler parses it again, and a channel value that matches no
    /// case is dropped silently.
    /// </summary>
    public void OnGameSdkCallback(string jsonstr)
    {
        JsonData data = JsonMapper.ToObject(jsonstr);
        int RussChannel = (int)data["RussChannel"];
        string callType = (string)data["callbackType"];
        int errorCode = (int)data["code"];
        JsonData response = data["data"];
        switch ((global::RussChannel)RussChannel)
        {
            case global::RussChannel.FB:
                fb.FaceBookCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case global::RussChannel.VK:
                VkCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            case global::RussChannel.Fenvevia:
                FenveviaCallbackMessage.OnGameSdkCallback(jsonstr);
                break;
            // Unlike the three static handlers above, GooglePlay callbacks go to the instance
            // returned by RussPayCallMessage.GetInstance().
            case global::RussChannel.GooglePlay:
                RussPayCallMessage.GetInstance().OnGameSdkCallback(jsonstr);
                break;
        }
    }
    
    /// <summary>
    /// Coroutine for a token login; it must be run with StartCoroutine. It posts accessToken, the
    /// three client version parts, logicid and the numeric CurBangdingChannel to the FB login
    /// interface. It then handles the reply status: statuses 0 and 1 store the account and show
    /// either the binding prompt or tip 2004, and the listed failure statuses show their own tip.
    /// </summary>
    public IEnumerator LoginFaceBook(string userId, int logicid)
    {
        // Loading id 1 is opened here and closed by the error path, by the failure cases and by
        // the final EndLoading.
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // The channel is read through GetInstance(), so the singleton must already exist. It is
        // sent as its short value in text.
        loginForm.AddField("customChannel", ((short)GetInstance().CurBangdingChannel).ToString());
        Debug.Log("customChannel : " + ChannelType.Android_FaceBook);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
        Debug.Log(loginWWW.url);
        // Yielding the WWW suspends the coroutine until the request has finished.
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        int IsBangding = 0;
        // A transport error closes loading, shows tip 20054 and stops. A null or empty error lets
        // the body be parsed.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        Debug.Log(" Status :" + status);
        switch (status)
        {
            // Statuses 0 and 1 are both handled as success. They differ only in that status 0 also
            // reads field 2.
            case "0":
                // uint.Parse throws on a missing or non-numeric field 1, which ends the coroutine
                // before the final EndLoading.
                udid = uint.Parse(strList[1]);
                logic = "http://" + strList[2];
                if (strList.Length > 4)
                {
                }
                // Token and flag are optional. With six or fewer fields the previous BangdingToken
                // stays in place; with seven or fewer, IsBangding stays 0 and the binding prompt
                // opens.
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    // TryParse leaves 0 on text that is not numeric, which is handled the same as
                    // an explicit 0.
                    int.TryParse(strList[7], out IsBangding);
                }
                // A flag of 0 opens the binding prompt; any other value shows tip 2004.
                if (IsBangding == 0)
                {
                    TipManager.GetInstance().ShowRussBdingTips();
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }
               
                break;
            case "1":
                udid = uint.Parse(strList[1]);
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    int.TryParse(strList[7], out IsBangding);
                }
                if (IsBangding == 0)
                {
                    TipManager.GetInstance().ShowRussBdingTips();
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }
                break;
            // Each failure status closes loading itself. A status with no case, such as 5 or 8,
            // reaches only the EndLoading after the switch.
            case "2":
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "3":
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "4":
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "10":
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(1);
                break;
        }
        // Runs for every status, so the success paths close loading here as well; the failure
        // cases call EndLoading(1) a second time.
        LoadingControl.GetInstance().EndLoading(1);
    }

    /// <summary>
    /// Same request and reply handling as LoginFaceBook, but posted to the VK login interface; only
    /// the endpoint and the logged value differ.
    /// </summary>
    public IEnumerator LoginVK(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)GetInstance().CurBangdingChannel).ToString());
        Debug.Log("customChannel : " + AccountControl.Channel);
        
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceVK, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        int IsBangding = 0;
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        Debug.Log(" Status :" + status);
        switch (status)
        {
            case "0":
                udid = uint.Parse(strList[1]);
                logic = "http://" + strList[2];
                if (strList.Length > 4)
                {
                }
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    int.TryParse(strList[7], out IsBangding);
                }
                if (IsBangding == 0)
                {
                    TipManager.GetInstance().ShowRussBdingTips();
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }

                break;
            case "1":
                udid = uint.Parse(strList[1]);
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    int.TryParse(strList[7], out IsBangding);
                }
                if (IsBangding == 0)
                {
                    TipManager.GetInstance().ShowRussBdingTips();
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }
                break;
            case "2":
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "3":
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "4":
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "10":
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(1);
                break;
        }
        LoadingControl.GetInstance().EndLoading(1);
    }

    /// <summary>
    /// Logs in with a username and password to bind that account. Unlike the token logins, it opens
    /// no loading itself, sends fixed version parts, the device id, platform and branch, and sets
    /// CurBangdingChannel. On status 0 or 1 it keeps the credentials and account id. If the flag is
    /// 0, it then asks the player-list endpoint whether that account already has players: none
    /// opens the binding prompt, and some show tip 2006.
    /// </summary>
    public IEnumerator BindingFenvonex(string name, string password, int logicid, ChannelType curChannel = default(ChannelType))
    {
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        loginForm.AddField("s", string.Empty);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", logicid);
        // Each version part is the fixed value 99 instead of the client version that the token
        // logins send.
        loginForm.AddField("v1", 99);
        loginForm.AddField("v2", 99);
        loginForm.AddField("v3", 99);
        // default(ChannelType) is the enum's zero value. Omitting the argument, or passing any
        // member whose value is 0, selects App_Store.
        if (curChannel == default(ChannelType))
        {CurBangdingChannel = ChannelType.App_Store;
            loginForm.AddField("channel", (int)ChannelType.App_Store);
            Debug.Log((int)ChannelType.App_Store);
        }
        else
        {CurBangdingChannel = curChannel;
            loginForm.AddField("channel", (int)curChannel);
            Debug.Log((int)curChannel);
        }
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        loginForm.AddField("branch", ((byte)AccountControl.BranchChannel).ToString());
        int IsBangding = 0;
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        // A transport error here shows tip 22 instead of the 20054 that the token logins use.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(22);
            yield break;
        }

        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        Debug.Log(" Status :" + status);
        switch (status)
        {
            case "0":
                // The credentials are kept only on success, so getBdinginfo can later save them to
                // PlayerPrefs for the Fenvevia channel.
                bindingName = name;
                bindingPassward = password;
                bindingUdid = uint.Parse(strList[1]);
                // udid mirrors bindingUdid, so getBdinginfo sends this account as binding_account.
                udid = bindingUdid;
                logic = "http://" + strList[2];
                if (strList.Length > 4)
                {
                }
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    int.TryParse(strList[7], out IsBangding);
                }
                if (IsBangding == 0)
                {
                    Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + bindingUdid);
                    // A second request, a GET by account id, whose body lists the account's player
                    // ids separated by semicolons; empty text counts as no players.
                    WWW loginwww = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + bindingUdid);
                    yield return loginwww;
                    Debug.Log("text: " + loginwww.text);
                    List<int> curListid = new List<int>();
                    if (!string.IsNullOrEmpty(loginwww.text))
                    {
                        // For example '101;205' yields two ids and tip 2006. int.Parse throws on
                        // an empty or non-numeric piece, such as one left by a trailing semicolon.
                        string[] str = loginwww.text.Split(';');
                        for (int i = 0; i < str.Length; ++i)
                        {
                            curListid.Add(int.Parse(str[i]));
                        }
                    }
                    // The list is empty only when the body was empty, and in that case the binding
                    // prompt opens.
                    if (curListid.Count <= 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2006);
                    }
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }

                break;
            // Same as status 0, except that field 2 is not read.
            case "1":
                bindingName = name;
                bindingPassward = password;
                bindingUdid = uint.Parse(strList[1]);
                udid = bindingUdid;
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    int.TryParse(strList[7], out IsBangding);
                }
                if (IsBangding == 0)
                {
                    Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + bindingUdid);
                    WWW loginwww = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + bindingUdid);
                    yield return loginwww;
                    Debug.Log("text: " + loginwww.text);
                    List<int> curListid = new List<int>();
                    if (!string.IsNullOrEmpty(loginwww.text))
                    {
                        string[] str = loginwww.text.Split(';');
                        for (int i = 0; i < str.Length; ++i)
                        {
                            curListid.Add(int.Parse(str[i]));
                        }
                    }
                    if (curListid.Count <= 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2006);
                    }
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }
                break;
            case "2":
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "3":
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "4":
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "10":
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(1);
                break;
        }
        // Loading id 1 is closed for every status. A caller's own loading, such as id 400 from
        // RegistAndBindingFenvonex, is closed by that caller.
        LoadingControl.GetInstance().EndLoading(1);
    }
    
    /// <summary>
    /// Registers a new account. On status 0 it keeps the credentials and runs BindingFenvonex with
    /// the current server id and the same channel. It waits for that binding to end before closing
    /// loading id 400 and refreshing the panel. idfa defaults to empty, and curChannel follows the
    /// same App_Store default as BindingFenvonex.
    /// </summary>
    public IEnumerator RegistAndBindingFenvonex(string name, string password,string idfa = "",ChannelType curChannel = default(ChannelType))
    {
        // Uses loading id 400, separate from the id 1 that BindingFenvonex closes, so each id is
        // closed by the code that owns it.
        LoadingControl.GetInstance().StartLoading(400, false, 0f);
        WWWForm registForm = new WWWForm();
        registForm.AddField("username", name);
        registForm.AddField("password", password);
        if (curChannel == default(ChannelType))
        {
            registForm.AddField("channel", (int)ChannelType.App_Store);
            Debug.Log((int)ChannelType.App_Store);
        }
        else
        {
            registForm.AddField("channel", (int)curChannel);
            Debug.Log((int)curChannel);
        }
        registForm.AddField("idfa", idfa);
        WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistInterface, registForm);
        yield return registWWW;
        // On a transport error only tip 22 is shown, and the panel refresh at the end still runs.
        if (registWWW.error != null && !registWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(400);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {

            // Registration statuses include 5 and 8, which the login coroutines do not handle.
            string[] strList = registWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                case "0":
                    Debug.Log("Regist_Succeed");
                    bindingName = name;
                    bindingPassward = password;
                    // The binding coroutine is started on the GameManager instance and yielded, so
                    // this coroutine resumes only after the binding has finished.
                    yield return GameManager.GetInstance().StartCoroutine(BindingFenvonex(name, password, AccountControl.GetInstance().currentServerId,curChannel));
                    break;
                // Status 3 only logs. Statuses 1, 2 and any value without a case show nothing.
                case "3":
                    Debug.Log("Account_Locked");
                    break;
                case "4":
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    break;
                case "5":
                    Debug.Log("Account_Exist");
                    TipManager.GetInstance().ShowTip(20079);
                    break;
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    break;
                case "8":
                    TipManager.GetInstance().ShowTip(41051);
                    break;
            }
            LoadingControl.GetInstance().EndLoading(400);
        }
        // Runs on both the error path and the reply path.
        PanelManager.GetInstance().RefrushCurrentPanel();
} 


    
    /// <summary>
    /// Token login for the Fenvevia channel. It posts the same form as LoginFaceBook, except that
    /// customChannel is always Android_Fenvevia and CurBangdingChannel is not read. On success with
    /// flag 0 it runs the same player-list check as BindingFenvonex, keyed by udid. On status 9 it
    /// also signs out of FenveviaSdk.
    /// </summary>
    public IEnumerator LoginFenvevia(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // Sent as the int value in text, whereas the FB and VK logins send a short; both print the
        // same digits for values in the short range.
        loginForm.AddField("customChannel", ((int)ChannelType.Android_Fenvevia).ToString());
        Debug.Log("customChannel : " + AccountControl.Channel);

        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFenvevia, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;

        Debug.Log("Login : " + loginWWW.text);
        int IsBangding = 0;
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }

        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        Debug.Log("Status :" + status);
        switch (status)
        {
            case "0":
                udid = uint.Parse(strList[1]);
                logic = "http://" + strList[2];
                if (strList.Length > 4)
                {
                }
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    int.TryParse(strList[7], out IsBangding);
                }
                if (IsBangding == 0)
                {
                    Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                    // The player list is queried with udid, which was set from field 1 just above.
                    WWW loginwww = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                    yield return loginwww;
                    Debug.Log("text: " + loginwww.text);
                    List<int> curListid = new List<int>();
                    if (!string.IsNullOrEmpty(loginwww.text))
                    {
                        string[] str = loginwww.text.Split(';');
                        for (int i = 0; i < str.Length; ++i)
                        {
                            curListid.Add(int.Parse(str[i]));
                        }
                    }
                    if (curListid.Count <= 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2006);
                    }
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }

                break;
            case "1":
                udid = uint.Parse(strList[1]);
                if (strList.Length > 6)
                {
                    string Token = strList[6]; //验证帐号token
                    AccountControl.GetInstance().BangdingToken = Token;
                }
                if (strList.Length > 7)
                {
                    int.TryParse(strList[7], out IsBangding);
                }
                if (IsBangding == 0)
                {
                    Debug.Log(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                    WWW loginwww = new WWW(Config.LoginServerURL + Config.GetLogicPlayer + "?account_id=" + udid);
                    yield return loginwww;
                    Debug.Log("text: " + loginwww.text);
                    List<int> curListid = new List<int>();
                    if (!string.IsNullOrEmpty(loginwww.text))
                    {
                        string[] str = loginwww.text.Split(';');
                        for (int i = 0; i < str.Length; ++i)
                        {
                            curListid.Add(int.Parse(str[i]));
                        }
                    }
                    if (curListid.Count <= 0)
                    {
                        TipManager.GetInstance().ShowRussBdingTips();
                    }
                    else
                    {
                        TipManager.GetInstance().ShowTip(2006);
                    }
                }
                else
                {
                    TipManager.GetInstance().ShowTip(2004);
                }
                break;
            case "2":
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "3":
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "4":
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(1);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(1);
                // Only this login signs out of the SDK on status 9, after showing the tip and
                // closing loading.
                FenveviaSdk.LoginOut();
                break;
            case "10":
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(1);
                break;
        }
        LoadingControl.GetInstance().EndLoading(1);
    }
    
    /// <summary>
    /// Links the account in udid to the logged-in AccountControl.udid with a GET to
    /// binding/account, passing BangdingToken and is_delete. Status 0 records the channel as bound,
    /// switches AccountControl to that channel and account, saves the Fenvevia credentials, starts
    /// the start panel's SDK login and closes the binding window. Statuses 1 to 4 show a floating
    /// text.
    /// </summary>
    public IEnumerator getBdinginfo()
    {
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        WWWForm form = new WWWForm();
        string sttr = Config.LoginServerURL + "binding/account";
        // Concatenating the bool puts the text 'False' into the is_delete parameter.
        string bdingUrl = sttr + "?binding_account=" + udid + "&target_account=" + AccountControl.udid + "&token=" + AccountControl.GetInstance().BangdingToken + "&is_delete=" + false;
        // The logged URL leaves out the token and is_delete parameters.
        Debug.Log(sttr + "?binding_account=" + udid + "&target_account=" + AccountControl.udid);
        WWW bdingwww = new WWW(bdingUrl);
        yield return bdingwww;
        if (bdingwww.error != null && !bdingwww.error.Equals(string.Empty))
        {
            // Unlike the login coroutines, an error here does not close loading early; loading is
            // closed once, after the branch.
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            string[] strlist = bdingwww.text.Split(',');
            string status = string.Empty;
            status = strlist[0];
            Debug.Log("bding  status =" + status);
            switch (status)
            {
                case "0":
                    // The channel is recorded, and AccountControl.Channel and udid are switched,
                    // before OnLoginSDK is called below.
                    AccountControl.GetInstance().BdingChannel.Add((int)CurBangdingChannel);
                    TipManager.GetInstance().ShowTip(7101);
                    AccountControl.Channel = CurBangdingChannel;
                    AccountControl.udid = udid;
                    StartPanel startPanel = (StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel);
                    // The credentials saved here are whatever the last successful binding or
                    // registration stored, or their initial empty values.
                    if (AccountControl.Channel == ChannelType.Android_Fenvevia)
                    {
                        PlayerPrefs.SetString("loginName", bindingName);
                        PlayerPrefs.SetString("loginPassword", bindingPassward);
                    }
                    // Each UI step is skipped when its panel or item is missing.
                    if (startPanel != null && startPanel.GetLoginItem() != null)
                    {
                        startPanel.GetLoginItem().OnLoginSDK();
                    }
                    if (BindingItem.GetInstance() != null)
                    {
                        BindingItem.GetInstance().Close();
                    }
                    break;
                case "1":
                    TipManager.GetInstance().ShowFloatTip("bingding id is null");
                    break;
                case "2":
                    TipManager.GetInstance().ShowFloatTip("Error info");
                    break;
                case "3":
                    TipManager.GetInstance().ShowFloatTip("token  Error");
                    break;
                case "4":
                    TipManager.GetInstance().ShowFloatTip("target is null");
                    break;
            }
        }
        // Runs on both branches, so loading closes and the panel refreshes after every attempt.
        LoadingControl.GetInstance().EndLoading(1);
        PanelManager.GetInstance().RefrushCurrentPanel();

    }
}
