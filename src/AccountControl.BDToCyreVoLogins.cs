/*
 * Logs in to the login server over HTTP for several account channels, then hands off to the logic
 * server named in the reply. Each coroutine opens loading and posts its channel's credentials, the
 * client version, logicid and channel to its own Config interface path. On a transport error it
 * closes loading and shows a tip. Otherwise it saves logicid and splits the comma-separated reply:
 * field 0 is a status, and success statuses carry user id, logic host, a message and optional
 * fields. Success connects and calls InitPlayer, or in LoginCyreVo may run LoginLoginServer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class AccountControl : MonoBehaviour
{
    /// <summary>
    /// 百度账号登陆。
    /// </summary>
    public IEnumerator LoginBD(string userId, int logicid)
    {
        int customChannel = 0;
        // Opens loading 1. The failure branches close it with EndLoading(1); the connected success
        // path leaves it open and goes on to InitPlayer.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
        // The userId parameter is posted in the accessToken field.
        loginForm.AddField("accessToken", userId);
        // The version goes out as three fields, each read through its own GetClientVersion call.
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // The channel is posted as its short numeric value, while the log line below prints the
        // enum name.
        loginForm.AddField("customChannel", ((short)AccountControl.Channel).ToString());
        loginForm.AddField("ge_3_6_0", 1);
        account.name = this.name;
        Debug.Log("customChannel : " + AccountControl.Channel);
        // The endpoint is LoginServerURL joined with this channel's interface path. The other
        // methods differ mainly in this path and in the posted fields.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceBD, loginForm);
        Debug.Log(loginWWW.url);
        // Yielding the WWW suspends the coroutine until the request completes, so text and error
        // are final afterwards.
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // A null or empty error counts as success. Any other error shows the network tip and
        // leaves PlayerPrefs untouched.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            // logicid is saved once the login server has answered, even when the status reports a
            // failure; a transport error keeps the previously saved value.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            // The status text is matched against the class's status constants and a few literal
            // codes. Any status not listed closes loading without a tip.
            switch (status)
            {
                case Regist_Succeed_New_User:
                    // uint.Parse throws on non-numeric text, and a success reply with fewer than
                    // four fields throws at indexing. Either exception ends the coroutine.
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    // Adding the http scheme lets Uri split the field into Host and Port. A field
                    // without a port gets the scheme default 80.
                    logic = "http://" + strList[2];
                    // mess is passed unchanged to InitPlayer after the connection; it is not
                    // parsed here.
                    mess = strList[3];
                    // The GM flag in field 4 is optional, and without it account.isGM keeps its
                    // previous value.
                    if (strList.Length > 4)
                    {
                        // byte.Parse accepts only 0 to 255; anything else throws.
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    // Port is narrowed to ushort, and the coroutine waits for ConnectServer to
                    // finish before testing Connected.
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    // Only a live connection hands udid and mess to InitPlayer.
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        // On a connection failure loading closes, the network tip from the
                        // transport error case is reused, and the net manager is closed.
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                // An existing account follows the same steps as a new registration; only the
                // logged text differs.
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Account_Not_Exist and Password_Not_Correct show the same tip.
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                // The literal statuses 6 and 9 each show their own tip.
                case "6":
                    TipManager.GetInstance().ShowTip(20074); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    // Status 7 uses the version-error tip with configured text instead of a plain
                    // tip id.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // Server_WeiHu is a named status with its own tip.
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020); LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }

    /// <summary>
    /// 360账号登陆。
    /// </summary>
    public IEnumerator Login360(string token, int logicid)
    {
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
        // This channel posts the token as access_token, not the accessToken field LoginBD uses.
        loginForm.AddField("access_token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)AccountControl.Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = this.name;
        Debug.Log("customChannel : " + AccountControl.Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface360, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // Transport errors end here without saving logicid, as in LoginBD.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Under ChannelType.Android_360, fields 5 to 7 of the reply go to P360GameSdk.
                    // A missing field is passed as an empty string, so a six-field reply sends
                    // field 5 and two empty strings.
                    if (AccountControl.Channel == ChannelType.Android_360)
                    {
                        string p360id = string.Empty;
                        string p360Name = string.Empty;
                        string p360Nick = string.Empty;
                        if (strList.Length > 5)
                        {
                            p360id = strList[5];
                        }
                        if (strList.Length > 6)
                        {
                            p360Name = strList[6];
                        }
                        if (strList.Length > 7)
                        {
                            p360Nick = strList[7];
                        }
                        // The SDK user info is set before the logic-server connection is
                        // attempted.
                        P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Existing accounts get the same SDK hand-off, so the SDK receives user info
                    // on both registration and login.
                    if (AccountControl.Channel == ChannelType.Android_360)
                    {
                        string p360id = string.Empty;
                        string p360Name = string.Empty;
                        string p360Nick = string.Empty;
                        if (strList.Length > 5)
                        {
                            p360id = strList[5];
                        }
                        if (strList.Length > 6)
                        {
                            p360Name = strList[6];
                        }
                        if (strList.Length > 7)
                        {
                            p360Nick = strList[7];
                        }
                        P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "6":
                    TipManager.GetInstance().ShowTip(20074); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020); LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }

    /// <summary>
    /// 账号登陆。
    /// </summary>
    public IEnumerator LoginRalviLor(string userId, int logicid)
    {
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
        // Instead of a token, this method posts the timestamp, user id and signature held in
        // RalviLorState, which must be filled before the coroutine starts.
        loginForm.AddField("timestamp", RalviLorState.timestamp);
        loginForm.AddField("userid", RalviLorState.userid);
        loginForm.AddField("signature", RalviLorState.sign);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // The channel goes in a field named channel here, not customChannel.
        loginForm.AddField("channel", ((short)AccountControl.Channel).ToString());
        account.name = this.name;
        Debug.Log("customChannel : " + AccountControl.Channel);
        // The reply is read from loginInterfaceRalviLor on the same login server.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.loginInterfaceRalviLor, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            // IsLoginSdk is set as soon as a reply arrives, before the status is examined, so it
            // is true even when the status reports a failure.
            IsLoginSdk = true;
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    // ConnectServer is started through this component's StartCoroutine, so it
                    // stops if the component is disabled or destroyed while connecting.
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "6":
                    TipManager.GetInstance().ShowTip(20074); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020); LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }

    /// <summary>
    /// vivo登陆。
    /// </summary>
    public IEnumerator LoginVivo(string openid, string token, int logicid)
    {
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
        // Posts both the open id and the auth token for this channel.
        loginForm.AddField("authtoken", token);
        loginForm.AddField("openId", openid);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)AccountControl.Channel).ToString());
        loginForm.AddField("logicid", logicid);
        // Only this method posts newType, with the value 1.
        loginForm.AddField("newType", 1);
        account.name = this.name;
        Debug.Log("customChannel : " + AccountControl.Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceVivo, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            // All login methods share the logicid key, so the last answered request from any
            // channel decides the stored value.
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    // The connection check below runs only after the connection attempt has
                    // completed.
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "6":
                    TipManager.GetInstance().ShowTip(20074); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020); LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }

    /// <summary>
    /// 华为登陆。
    /// </summary>
    public IEnumerator LoginHuawei(string token, int logicid)
    {
        int customChannel = 0;
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
        // The token is posted as accessToken, the same field name LoginBD uses.
        loginForm.AddField("accessToken", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)AccountControl.Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = this.name;
        Debug.Log("customChannel : " + AccountControl.Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceHuawei, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Under ChannelType.Android_360 this method also passes reply fields 5 to 7 to
                    // P360GameSdk, in the same way as Login360.
                    if (AccountControl.Channel == ChannelType.Android_360)
                    {
                        string p360id = string.Empty;
                        string p360Name = string.Empty;
                        string p360Nick = string.Empty;
                        if (strList.Length > 5)
                        {
                            p360id = strList[5];
                        }
                        if (strList.Length > 6)
                        {
                            p360Name = strList[6];
                        }
                        if (strList.Length > 7)
                        {
                            p360Nick = strList[7];
                        }
                        P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    if (AccountControl.Channel == ChannelType.Android_360)
                    {
                        string p360id = string.Empty;
                        string p360Name = string.Empty;
                        string p360Nick = string.Empty;
                        if (strList.Length > 5)
                        {
                            p360id = strList[5];
                        }
                        if (strList.Length > 6)
                        {
                            p360Name = strList[6];
                        }
                        if (strList.Length > 7)
                        {
                            p360Nick = strList[7];
                        }
                        P360GameSdk.setQihooUserInfo(p360id, p360Name, p360Nick);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
                    yield return StartCoroutine(ConnectServer(this.uri.Host, (ushort)this.uri.Port, 200));
                    if (GameClientNet.NetManager.GetInstance().Connected)
                    {
                        PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054);
                        GameClientNet.NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "6":
                    TipManager.GetInstance().ShowTip(20074); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020); LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }

    /// <summary>
    /// 账户登陆
    /// </summary>
    public IEnumerator LoginCyreVo(string uid, string token, int logicid, string mac, string clienttype, bool loginLogicServer)
    {
        // Unlike the other methods, it takes a loginLogicServer flag that decides whether a
        // successful reply continues to the logic server.
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        // uid is posted as un, and the SDK's own id is posted separately as user_id.
        loginForm.AddField("un", uid);
        loginForm.AddField("clienttype", clienttype);
        loginForm.AddField("mac", mac);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)AccountControl.Channel).ToString());
        // code holds the value kept from the previous reply's field 6, so each login sends back
        // what the last successful one returned.
        loginForm.AddField("code", code);
        loginForm.AddField("user_id", CyreVoSDK.GetInstance().GetUID());
        account.name = this.name;
        Debug.Log("customChannel : " + AccountControl.Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceCyreVo, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            // Only this method logs the transport error text.
            Debug.Log("loginWWW.error : " + loginWWW.error);
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            // userName is set only from field 5, so a reply without that field leaves the SDK name
            // untouched.
            string userName = string.Empty;
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    // Optional fields: 5 is a name given to CyreVoSDK when not empty, 6 replaces
                    // code, and 7 sets the SDK user id. A seven-field reply reads fields 5 and 6
                    // and skips 7.
                    if (strList.Length > 5)
                    {
                        userName = strList[5];
                    }
                    if (strList.Length > 6)
                    {
                        code = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        string cyreVoId = strList[7];
                        CyreVoSDK.GetInstance().SetUserId(cyreVoId);
                    }
                    if (!string.IsNullOrEmpty(userName))
                    {
                        CyreVoSDK.GetInstance().SetUserName(userName);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    this.uri = new Uri(logic);
                    // With loginLogicServer set, the coroutine waits for LoginLoginServer to
                    // finish.
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        // Without the logic-server step it only refreshes the current panel and
                        // closes loading, leaving udid, mess and uri set on the component.
                        PanelManager.GetInstance().RefrushCurrentPanel();
                        LoadingControl.GetInstance().EndLoading(1);
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    userName = string.Empty;
                    if (strList.Length > 5)
                    {
                        userName = strList[5];
                    }
                    if (strList.Length > 6)
                    {
                        code = strList[6];
                    }
                    if (strList.Length > 7)
                    {
                        string cyreVoId = strList[7];
                        CyreVoSDK.GetInstance().SetUserId(cyreVoId);
                    }
                    if (!string.IsNullOrEmpty(userName))
                    {
                        CyreVoSDK.GetInstance().SetUserName(userName);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    this.uri = new Uri(logic);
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
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Account_Locked:
                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Password_Not_Correct:
                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "6":
                    TipManager.GetInstance().ShowTip(20074); LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]); LoadingControl.GetInstance().EndLoading(1);
                    break;
                // Status 9 also logs the user out of CyreVoSDK, which the other methods do not do
                // for this status.
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    CyreVoSDK.GetInstance().Logout();
                    break;
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020); LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }
}
