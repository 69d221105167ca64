/*
 * Runs one login coroutine per sign-in channel; the coroutines differ only in the endpoint path
 * and the identity fields they post. Each starts the LoginLoading indicator, posts the credential,
 * the three client version parts, the numeric channel and logicid, then waits for the reply. The
 * reply is split on commas and its first field picks a branch. The two success branches write
 * udid, account.id, mess, uri and sometimes account.isGM, wait for ConnectServer, and call
 * PlayerAction.InitPlayer only if NetManager reports a connection. Every rejection branch shows a
 * tip and ends the indicator, and all coroutines write the same instance fields, so each login
 * replaces the values left by the previous one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public partial class AccountControl : MonoBehaviour {

    /// <summary>
    /// Returns an IEnumerator, so it only runs when passed to StartCoroutine. It suspends twice:
    /// once on the HTTP request and, for a success status, once more on ConnectServer. token is
    /// posted unchanged, and logicid is both posted and saved to PlayerPrefs once a reply arrives.
    /// </summary>
    public IEnumerator LoginMzw(string token, int logicid)
    {
        // The indicator starts before anything can fail, so every branch below that ends the
        // coroutine must call EndLoading with the same LoginLoading type to clear it.
        LoadingControl.GetInstance().StartLoading(LoadingType.LoginLoading);
        // Giving WWW a WWWForm makes it send a POST. The int overload of AddField, used for
        // logicid, posts the number as decimal text.
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        // Channel is narrowed to short before ToString, so the server receives the channel's
        // numeric value as decimal text.
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        // account.name is copied from this GameObject before the request is sent, so it is set
        // even when the login is later rejected.
        account.name = gameObject.name;
        Debug.Log("customChannel : "+ Channel);
        // The endpoint is Config.LoginServerURL followed by this channel's interface path. This
        // string is the main thing that separates this coroutine from its siblings.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceMzw, loginForm);
        Debug.Log(loginWWW.url);
        // Suspends until the download finishes or fails. text and error are read only after this
        // point.
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        // A null or empty error means the request itself succeeded. Any other error ends loading,
        // shows tip 20054 and leaves before the reply is parsed or logicid is saved.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        // The save happens before the status is checked, so logicid is stored for every delivered
        // reply, including rejections such as Account_Locked and version errors.
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        // Fields are separated by commas, so a comma inside any field, mess included, would shift
        // every later index.
        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;
        // Split always returns at least one element, so index 0 exists even when the reply
        // contains no comma at all.
        status = strList[0];
        // A string switch only accepts constant case labels, so Regist_Succeed_New_User and the
        // other names are string constants. None of them may equal "6", "7" or "9", or the
        // duplicate label would not compile.
        switch (status)
        {
            // Success layout: status, account id, game server host:port, mess, then an optional
            // fifth field. This branch indexes fields 1 to 3, so a success reply needs at least
            // four fields.
            case Regist_Succeed_New_User:
                // uint.Parse takes decimal digits within the 32-bit unsigned range. The parsed
                // value goes to both udid and account.id so they stay equal.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                // The fifth field is optional. A reply with exactly four fields leaves
                // account.isGM at whatever an earlier login on this object set.
                if (strList.Length > 4)
                {
                    // byte.Parse takes decimal 0 through 255.
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                // The parsed Uri is kept in the instance field uri, so it still describes this
                // server after the coroutine ends.
                uri = new System.Uri(logic);
                // Yielding the coroutine returned by StartCoroutine waits for ConnectServer to
                // finish, so the Connected check below sees this attempt's result. The port is
                // narrowed to ushort, which covers the whole valid port range.
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                // InitPlayer receives udid and mess only over a live connection. On this path the
                // coroutine itself does not end the loading indicator.
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    // A failed connection shows tip 20054, the same tip as a transport error, and
                    // then calls CloseNet on the net manager.
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            // Handled exactly like the new-user branch; only the logged label differs, so a change
            // to one branch must be copied to the other.
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            // Account_Not_Exist and Password_Not_Correct both show tip 21, so the two statuses
            // look the same to the player.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            // The literal statuses log nothing of their own, so the raw reply logged after the
            // request is their only trace in the log.
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "7":
                // Status "7" is the only branch that uses ShowVersionErrorTip. It passes the text
                // stored at key 2537 in Config.ConfigString rather than a tip id.
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            // Like the other rejection branches, this one leaves udid, mess and uri unchanged from
            // any earlier login.
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            default:
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
        }
    }
    //爱拍用户登陆
    public IEnumerator LoginAiPai(string userId, int logicid)
    {
        // Same sequence as LoginMzw, except that the credential is posted under userId and the
        // request goes to Config.LoginInterfaceAiPai.
        LoadingControl.GetInstance().StartLoading(LoadingType.LoginLoading);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("userId", userId);
        // The parts v1, v2 and v3 each come from a separate GetClientVersion call, one per field.
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = gameObject.name;
        Debug.Log("customChannel : "+ Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceAiPai, loginForm);
        Debug.Log(loginWWW.url);
        // Nothing after this line runs until the request completes, so the coroutine holds no
        // state from this point onward except loginWWW.
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        // PlayerPrefs.Save writes the stored logicid to disk at once instead of waiting for the
        // application to quit.
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        switch (status)
        {
            // For a reply of this status followed by 12345,srv:8001,abc,1, udid and account.id
            // become 12345, uri becomes srv:8001, mess becomes abc, and account.isGM becomes 1.
            case Regist_Succeed_New_User:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                // System.Uri throws on a host:port it cannot parse; because that happens before
                // ConnectServer, no connection is attempted.
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new System.Uri(logic);
                // The timeout-style argument 200 is passed as is to ConnectServer for both success
                // statuses in every channel.
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            // The rejection branches show the tip before ending loading, while the transport-error
            // branch ends loading first.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            // Every channel maps status "7" to the same version text, so a message change only
            // needs the entry at key 2537 in Config.ConfigString.
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            default:
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
        }
    }
    //安智用户登录
    public IEnumerator LoginAnZhi(string cpToken,int logicid)
    {
        // Posts the credential under cptoken and adds three fields the other channels do not send.
        LoadingControl.GetInstance().StartLoading(LoadingType.LoginLoading);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("cptoken", cpToken);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        // new_type is a fixed integer posted on every call; nothing else in the code uses it.
        loginForm.AddField("new_type", 20171123);
        loginForm.AddField("logicid", logicid);
        // deviceId and requestUrl come from static fields of AnZhiConfig, so they must be filled
        // in before this coroutine starts. Whatever they hold at call time is sent.
        loginForm.AddField("deviceId", AnZhiConfig.deviceId);
        loginForm.AddField("requestUrl", AnZhiConfig.requestUrl);
        account.name = gameObject.name;
        Debug.Log("customChannel : "+ Channel);
        // The request goes to Config.LoginInterfaceAnZhi on the same login server base URL as the
        // other channels.
        WWW loginWWW = new WWW(Config.LoginServerURL+Config.LoginInterfaceAnZhi,loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : "+loginWWW.text);
        // The same transport check applies here, so a failure to reach the server never reaches
        // the status switch.
        if(loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');      
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        switch(status)
        {
            case Regist_Succeed_New_User:
                // The parse order matters: udid is set before uri is built, so a Uri parse failure
                // still leaves udid and account.id updated.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://"+strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new System.Uri(logic);
                // Once ConnectServer finishes, NetManager's Connected flag is the only signal this
                // method reads to decide success.
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if(GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
            break;
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://"+strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if(GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            // Server_WeiHu is a named constant, unlike the literal codes above, but it is handled
            // the same way: tip 50020, then EndLoading.
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;			
            default:
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
        }
    }
    //PYW用户登陆
    public IEnumerator LoginPYW(string token,string spid, int logicid)
    {
        // The only channel that posts two identity fields: spid and token.
        LoadingControl.GetInstance().StartLoading(LoadingType.LoginLoading);
        WWWForm loginForm = new WWWForm();
        // spid is added before token. AddField order only changes the order of fields in the POST
        // body.
        loginForm.AddField("spid", spid);
        loginForm.AddField("token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = gameObject.name;
        Debug.Log("customChannel : "+ Channel);
        // The endpoint is Config.LoginInterfacePYW.
        WWW loginWWW = new WWW(Config.LoginServerURL+Config.LoginInterfacePYW,loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : "+loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        // The same logicid argument is both posted and saved here, so the stored value is the one
        // this request asked for, whatever the server replies.
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        string[] strList = loginWWW.text.Split(',');      
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        switch (status)
        {
            case Regist_Succeed_New_User:
                // A non-numeric or negative account id makes uint.Parse throw before account.id or
                // uri is touched.
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new System.Uri(logic);
                // While this yield is pending, other coroutines may run and write udid, mess or
                // uri, because they are instance fields shared by every login method.
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            // Password_Not_Correct shows the same tip 21 as Account_Not_Exist.
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            default:
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
        }
    }
    //游龙用户登陆
    public IEnumerator LoginYouLong(string token, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(LoadingType.LoginLoading);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceYouLong, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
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
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "7":
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            default:
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
        }
    }
    //快用用户登陆
    public IEnumerator LoginKuaiYong(string token, int logicid)
    {
        // Posts the same fields as LoginMzw to Config.LoginInterfaceKuaiYong. Its success branches
        // also read an optional sixth field.
        LoadingControl.GetInstance().StartLoading(LoadingType.LoginLoading);
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("token", token);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        loginForm.AddField("logicid", logicid);
        account.name = gameObject.name;
        Debug.Log("customChannel : " + Channel);
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceKuaiYong, loginForm);
        Debug.Log(loginWWW.url);
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
            TipManager.GetInstance().ShowTip(20054);
            yield break;
        }
        PlayerPrefs.SetInt("logicid", logicid);
        PlayerPrefs.Save();
        // For this channel a success reply may hold up to six fields, the last being a uid for
        // KuaiYongConfig.
        string[] strList = loginWWW.text.Split(',');
        string status = string.Empty;
        string logic = string.Empty;
        status = strList[0];
        switch (status)
        {
            case Regist_Succeed_New_User:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                    // The sixth field is read only inside the fifth-field check, so a uid always
                    // comes after an isGM value. A reply with exactly five fields leaves
                    // KuaiYongConfig.uid unchanged.
                    if (strList.Length > 5)
                    {
                        // KuaiYongConfig.uid is reached through the type name, so one value is
                        // shared by every AccountControl instance and keeps the last login's uid.
                        KuaiYongConfig.uid = strList[5];
                    }
                }
                Debug.Log("Regist_Succeed_New_User");
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Login_Succeed_Exist_Actor:
                udid = uint.Parse(strList[1]);
                account.id = udid;
                logic = @"http://" + strList[2];
                mess = strList[3];
                if (strList.Length > 4)
                {
                    account.isGM = byte.Parse(strList[4]);
                    // For a reply of this status followed by 12345,srv:8001,abc,0,u9, udid becomes
                    // 12345, account.isGM becomes 0 and KuaiYongConfig.uid becomes u9, all before
                    // the connection is tried.
                    if (strList.Length > 5)
                    {
                        KuaiYongConfig.uid = strList[5];
                    }
                }
                Debug.Log("Login_Succeed_Exist_Actor");
                uri = new System.Uri(logic);
                yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                if (GameClientNet.NetManager.GetInstance().Connected)
                {
                    PlayerAction.GetInstance().InitPlayer(udid, mess);
                }
                else
                {
                    Debug.Log("Create connection failed.");
                    LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                    TipManager.GetInstance().ShowTip(20054);
					GameClientNet.NetManager.GetInstance().CloseNet();
                }
                break;
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "7":
                // As in every channel, status "7" ends loading after the version tip, while
                // logicid has already been saved.
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            case "9":
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            // The last case; a status that matches no label skips the switch entirely, and the
            // coroutine ends without another call.
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
            default:
                LoadingControl.GetInstance().EndLoading(LoadingType.LoginLoading);
                break;
        }
    }
}
