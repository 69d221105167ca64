/*
 * Binds the current game account to the FaceBookSdk login. loginFBtoBding starts
 * LoginDraviTraFaceBook, which posts the access token to the login server and parses the
 * comma-separated reply into uuid, muguafbtoken and the binding flags, then starts isbinDingBegin.
 * isbinDingBegin either warns that the account is already bound and logs out of the SDK, or runs
 * goToBdingFBaccount, whose getBdinginfo request depends on the uuid and token stored by that
 * login. All coroutines run on GameManager, and their state lives on the one object from
 * Getinstance. ForciblyRegistered separately registers a named account and stores its credentials
 * in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class DraviTraBdingFaceBook
{
        /// <summary>
        /// Holds the single object that Getinstance hands out, so values written by one coroutine,
        /// such as uuid, muguafbtoken and the binding flags, are read by the next.
        /// </summary>
        private static DraviTraBdingFaceBook instance;

        //绑定状态
        public bool IsBindingFenvevia = false;

        //是否已经绑定
        public bool isBdingDraviTraFB = false;
        //穿山甲 UUID
        public int uuid;

        //访问游客号
        public int visitorUUID;

        //非访问游客号
        public int unvisitorUUID;

        public static DraviTraBdingFaceBook Getinstance()
        {
                // The object is created on the first request; every later call returns that same
                // object with its stored login state.
                if (instance == null) {
                        instance = new DraviTraBdingFaceBook();
                }

                return instance;
        }

        //绑定的mugua FB 的 token
        public string muguafbtoken = string.Empty;

        //绑定 FBtoken



        public void loginFBtoBding()
        {
                // This class is not a MonoBehaviour, so the coroutine is started on GameManager;
                // the server id passed here is later saved to PlayerPrefs as logicid.
                GameManager.GetInstance().StartCoroutine(LoginDraviTraFaceBook(FaceBookSdk.getAccessToken(), AccountControl.instance.currentServerId));
        }

        /// <summary>
        /// The static Account that ForciblyRegistered gives a name to.
        /// </summary>
        public static Account account = new Account();

        //判断是否绑定的方法
        public IEnumerator isbinDingBegin()
        {
                // Only the Android_DraviTra channel does anything here; on any other channel the
                // coroutine ends at once. It runs at the end of LoginDraviTraFaceBook, so
                // isBdingDraviTraFB already reflects the latest login reply.
                if (AccountControl.Channel == ChannelType.Android_DraviTra) {

                        if (isBdingDraviTraFB) {
                                // Shows a fixed English warning when config string 6703 is null or
                                // empty. Otherwise it shows that configured text and calls
                                // LoginOut, so only this second branch logs out of the SDK.
                                if (string.IsNullOrEmpty (Config.ConfigString [6703]) || Config.ConfigString [6703].Equals (string.Empty)) {
                                        TipManager.GetInstance().ShowDraviTraBdingTips ("messages is null  ：The account has been bound, continue to bind will result in the loss of the account data!");
                                } else {
                                        //测试中文翻译
                                        string msg = Config.ConfigString [6703];
                                        TipManager.GetInstance().ShowFloatTip (msg);
                                        FaceBookSdk.LoginOut();
                                }
                        } else {
                                goToBdingFBaccount();
                        }
                        // All work above is synchronous, so the coroutine ends without waiting a
                        // frame.
                        yield break;
                }

        }

        //绑定账户到mugua FB
        public void goToBdingFBaccount()
        {

                // AccountControl.udid is cast to int, and the decimal text of that int becomes
                // target_account in the binding request.
                int bdUUid = (int)AccountControl.udid;
        
                // getBdinginfo reads uuid and muguafbtoken as the last login reply left them, so a
                // login must finish before this call.
                GameManager.GetInstance().StartCoroutine(getBdinginfo(bdUUid.ToString()));
		
        }

        /// <summary>
        /// Sends the name and password as a GET request. Only on status "0" does it save both to
        /// PlayerPrefs, parse the new id into unvisitorUUID and set GameManager.isVisitorLogin.
        /// </summary>
        public IEnumerator ForciblyRegistered(string name, string password)
        {
                WWWForm registForm = new WWWForm();

                registForm.AddField("username", name);
                registForm.AddField("password", password);
                // The name is written to the shared account before the request, so it stays set
                // even when registration fails.
                account.name = name;
                registForm.AddField("channel", 1200);
                WWW registWWW = new WWW(Config.LoginServerURL + "register/account?username=" + WWW.EscapeURL(name) +"&password="+ WWW.EscapeURL(password));
                yield return registWWW;
                // Only the part of the URL before '?' is logged, so the query holding the password
                // stays out of the log.
                Debug.Log("ForciblyRegistered  URL   >>>>>>>>" + registWWW.url.Split('?')[0]);
                Debug.Log("ForciblyRegistered  TEXT   >>>>>>>>" + registWWW.text);

                //网络错误
                if (registWWW.error != null && !registWWW.error.Equals(string.Empty)) {
                        // On a network error the coroutine stops quietly, leaving PlayerPrefs and
                        // unvisitorUUID unchanged.
                        yield break;
                }  

                string[] strList = registWWW.text.Split(new char[] {
                        ','
                });

                //状态号
                string status = string.Empty;

                //线路号
                string logic = string.Empty;

                status = strList[0];
                Debug.Log("ForciblyRegistered  Status >>>>>>>>>" + status);
                //帐号注册成功
                switch (status) {
                // Only status "0" is handled, and this branch expects at least three fields; any
                // other status saves nothing. uint.Parse followed by the int cast wraps ids above
                // int.MaxValue in the default unchecked context, so "4294967295" becomes -1.
                case "0":

                        PlayerPrefs.SetString("loginName", name);
                        PlayerPrefs.SetString("loginPassword", password);
                        // Save writes the stored credentials to disk now instead of waiting for
                        // the application to quit.
                        PlayerPrefs.Save();

                        //非访客账户注册uuid
                        unvisitorUUID = (int)uint.Parse(strList [1]) ;

                        Debug.Log("ForciblyRegistered  unvisitorUUID >>>>>>>>>" + unvisitorUUID);
                        //正式的登录地址，需要加上http://
                        logic = "http://" + strList [2];

                        Debug.Log ("Regist_Succeed");

                        //帐号注册完成后，自动登录
                        GameManager.GetInstance().isVisitorLogin = true;
                        
                        break;
                }

        }

        //穿山甲账户登陆
        public IEnumerator LoginDraviTraFaceBook(string userId, int logicid)
        {
                // Shows loading indicator 1. Each normal way out below calls EndLoading(1): a
                // network error, status "2" and the end of the method.
                LoadingControl.GetInstance().StartLoading(1, false, 0);

                WWWForm loginForm = new WWWForm();
                // The form carries the access token, freshly read from FaceBookSdk, the three
                // parts of the client version, the current server id and customChannel 1201.
                loginForm.AddField("accessToken", FaceBookSdk.getAccessToken());
                loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
                loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
                loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
                loginForm.AddField("logicid", AccountControl.instance.currentServerId);
                loginForm.AddField("customChannel", 1201);

                Debug.Log("customChannel 》》》》 : " + 1201);

                // POSTs the form to the address formed from Config.LoginServerURL and
                // Config.LoginInterfaceFB.
                WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);
                Debug.Log(loginWWW.url);
                yield return loginWWW;

                Debug.Log("Login LoginDraviTraFaceBook URL   》》》》: " + loginWWW.url);
                Debug.Log("Login LoginDraviTraFaceBook  TEXT  》》》》: " + loginWWW.text);
                
                //网络错误
                if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty)) {
                        // A network error shows tip 20054 and stops before logicid is saved or
                        // isbinDingBegin runs.
                        LoadingControl.GetInstance().EndLoading(1);
                        TipManager.GetInstance().ShowTip(20054, null, null, null, null);
                        yield break;
                }

                // logicid is stored before the status is read, so it is saved even for an error
                // status.
                PlayerPrefs.SetInt("logicid", logicid);
                PlayerPrefs.Save();

                // Example: "0,7,host,a,b,c,tok,1" sets uuid 7, muguafbtoken "tok" and
                // isBdingDraviTraFB true. With exactly seven fields, or with field 7 equal to "0",
                // the flag becomes false. With six or fewer fields both the token and the flag
                // keep their earlier values.
                string[] strList = loginWWW.text.Split(new char[] {
                        ','
                });

                //状态号
                string status = string.Empty;

                //线路号
                string logic = string.Empty;

                status = strList[0];
                Debug.Log("LoginDraviTraFaceBook Status >>>>>>>>" + status);
                switch (status) {
                // Statuses "0" and "1" parse the same fields, except that "1" also reads field 5
                // into IsBindingFenvevia.
                case "0":
                        uuid = (int)uint.Parse(strList [1]);
                        //正式的登录地址，需要加上http://
                        logic = "http://" + strList [2];

                        // Fields 6 and 7 are optional. This block runs only when field 6 exists,
                        // and field 7 is checked for presence before it is compared.
                        if (strList.Length > 6) {
                                //绑定的token
                                if (!string.IsNullOrEmpty(strList [6])) {
                                        // An empty field 6 leaves the token from any earlier login
                                        // in place.
                                        muguafbtoken = strList [6];
                                        Debug.Log("DraviTraFBtoken is true  111 " + status);
                                } else {
                                        Debug.Log("DraviTraFBtoken is null  1111 " + status);
                                }

                                //dravitra FB 绑定帐号后穿山甲登陆状态值
                                if (strList.Length <= 7 || strList [7].Equals("0")) {
                                        isBdingDraviTraFB = false;
                                        Debug.Log("DraviTra FB bding info 111 =  flase " + status);
                                } else {
                                        isBdingDraviTraFB = true;
                                        Debug.Log("DraviTra FB bding info   111 =  true " + status);
                                }
                        }
                        break;

                case "1":
                        uuid = (int)uint.Parse(strList [1]);
                        //正式的登录地址，需要加上http://
                        logic = "http://" + strList [2];
                        //是否绑定 FB
                        if (strList.Length > 5) {
                                // Any value in field 5 other than "0", including an empty field,
                                // sets IsBindingFenvevia true.
                                if (strList [5].Equals("0")) {
                                        IsBindingFenvevia = false;
                                } else {
                                        IsBindingFenvevia = true;
                                }
                        }

                        if (strList.Length > 6) {
                                //绑定的token
                                if (!string.IsNullOrEmpty(strList [6])) {
                                        muguafbtoken = strList [6];
                                        Debug.Log("DraviTraFBtoken is true  111 " + status);
                                } else {
                                        Debug.Log("DraviTraFBtoken is null  1111 " + status);
                                }

                                //dravitra FB 绑定帐号后穿山甲登陆状态值
                                if (strList.Length <= 7 || strList [7].Equals("0")) {
                                        isBdingDraviTraFB = false;
                                        Debug.Log("DraviTra FB bding info 111 =  flase " + status);
                                } else {
                                        isBdingDraviTraFB = true;
                                        Debug.Log("DraviTra FB bding info   111 =  true " + status);
                                }
                        }
                        break;

                // Status "2" shows tip 21, hides the loader and ends without starting
                // isbinDingBegin.
                case "2":

                        Debug.Log("Account_Not_Exist");
                        TipManager.GetInstance().ShowTip(21, null, null, null, null);
                        LoadingControl.GetInstance().EndLoading(1);
                        yield break;
                
                }
        
                // Statuses "0", "1" and any unlisted status all reach this point, so the binding
                // check also runs after an unrecognised reply.
                LoadingControl.GetInstance().EndLoading(1);
                // The check starts only after uuid and isBdingDraviTraFB have been updated from
                // this reply.
                GameManager.GetInstance().StartCoroutine(isbinDingBegin());
        }

        /// <summary>
        /// Sends the bind request for the account id passed in str, then turns the reply's status
        /// field into a configured tip.
        /// </summary>
        public IEnumerator getBdinginfo(string str)
        {
                WWWForm form = new WWWForm();

                string sttr = Config.LoginServerURL + "binding/account";

                //带一个参数 ？ 后面用 and
                WWW bdingwww = new WWW(sttr + "?binding_account=" + uuid + "&target_account=" + WWW.EscapeURL(str)+"&token="+WWW.EscapeURL(muguafbtoken)+"&is_delete="+false);
                // The query carries uuid, the escaped target and the escaped token. is_delete is
                // appended through bool.ToString, so the server receives the text "False".
                yield return bdingwww;

                // Logs the URL without its query so the token stays out of the log.
                Debug.Log("http dravitra  return   bdingwww url" + bdingwww.url.Split('?')[0]);
                Debug.Log("http dravitra  return bdingwww  text " + bdingwww.text);

                //网络错误
                if (!string.IsNullOrEmpty(bdingwww.error)) {
                        // A network error shows tip 20054 and skips all reply handling.
                        TipManager.GetInstance().ShowTip(20054, null, null, null, null);
                        yield break;
                }

                if (bdingwww != null) {

                        // Only field 0 of the reply, the status, decides what happens next.
                        string[] strlist = bdingwww.text.Split(new char[] {
                                        ','
                                });

                        //状态号
                        string status = string.Empty;

                        string bdingid = string.Empty;

                        string bdinginfo = string.Empty;

                        string token = string.Empty;

                        string tagerbding = string.Empty;

                        status = strlist [0];
                        Debug.Log("bding Dravitra status >>>>>>" + status);
           
                        switch (status) {

                        // On success it shows config text 6704, or a fixed fallback when that text
                        // is empty.
                        case "0":

                                //绑定成功
                                if (string.IsNullOrEmpty(Config.ConfigString[6704]) || Config.ConfigString[6704].Equals(string.Empty)) {
                                        TipManager.GetInstance().ShowFloatTip(" （这里是测试中文）没有翻译：  绑定成功");
                                } else {
                                        TipManager.GetInstance().ShowFloatTip(Config.ConfigString [6704]);
                                }

                                // After a successful bind it blanks the saved login name and
                                // password, marks GameManager for refresh and redraws the current
                                // panel.
                                PlayerPrefs.SetString("loginName", string.Empty);
                                PlayerPrefs.SetString("loginPassword", string.Empty);
                                GameManager.GetInstance().isRefrush = true;
                                PanelManager.GetInstance().RefrushCurrentPanel();

                                Debug.Log("bding is ok " + status);
                                break;

                        // Statuses "1" to "4" each show one configured float tip, keys 6717 to
                        // 6720 in that order; any other status shows nothing.
                        case "1":
                                TipManager.GetInstance().ShowFloatTip(Config.ConfigString [6717]);
                                Debug.Log("bding id is null  " + status);
                                break;

                        case "2":

                                TipManager.GetInstance().ShowFloatTip(Config.ConfigString [6718]);
                                Debug.Log("We have bingding info " + status);
                                break;

                        case "3":
                                TipManager.GetInstance().ShowFloatTip(Config.ConfigString [6719]);
                                Debug.Log("token  is worny " + status);
                                break;

                        case "4":
                                TipManager.GetInstance().ShowFloatTip(Config.ConfigString [6720]);
                                Debug.Log("target is null " + status);
                                break;
                        }
                }
        }

}
