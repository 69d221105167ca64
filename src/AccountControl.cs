/*
 * Drives account login over HTTP and then the socket connection to a logic server. GetServerList
 * fills serList from the login server's JSON and picks currentServerId. GetServerStatus then
 * fetches the logic ids where this account has a role and marks matching ServerInfo entries. Login
 * and visitorLogin post a form, split the comma-separated reply, and on success store udid, mess
 * and uri. LoginLoginServer connects to uri and hands udid and mess to PlayerAction. GetInstance
 * returns null until Start has run, so callers of the static accessor depend on that order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using GameClientNet;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using LitJson;

public partial class AccountControl : MonoBehaviour
{
	
	/// <summary>
	/// Status codes are compared as strings against the first comma-separated field of the login
	/// reply, so "10" matches only Server_WeiHu and never a prefix of it.
	/// </summary>
	public const string Regist_Succeed_New_User = "0";
	public const string Login_Succeed_Exist_Actor = "1";
	
	public const string Account_Not_Exist = "2";
	public const string Account_Locked = "3";
	public const string Password_Not_Correct = "4";
	public const string Account_Exist_On_Regist = "5";
	public const string Data_Ex = "6";
	public const string Ser_Ex = "7";
	public const string Account_Name_Wrongful = "8";
	public const string Account_Check_Error = "9";
	public const string Server_WeiHu = "10";
	
	/// <summary>
	/// Static copy of the account id from the login reply. It is kept equal to account.id and
	/// passed to PlayerAction.InitPlayer once the logic server connects.
	/// </summary>
	public static uint udid;
	public System.Uri uri;
	public static AccountControl instance;
	/// <summary>
	/// Holds the id, name, location and isGM flag filled in during login; GetServerStatus sends its
	/// id, so a login must come first.
	/// </summary>
	Account account = new Account();
	private bool isRegister;
	private int defaultServerId;
	public int currentServerId;
	/// <summary>
	/// Default channel sent with each login form; Login overwrites it on success whenever a
	/// non-zero curChannel was passed.
	/// </summary>
	public static ChannelType Channel = ChannelType.App_Store;  //渠道
    public static StoreType BranchChannel = StoreType.GOOGLE_PLAY;  //分渠道
    /// <summary>
    /// Fourth field of a successful login reply, forwarded unchanged to PlayerAction.InitPlayer.
    /// </summary>
    public static string mess = string.Empty;
    public string code;
    public static string key = string.Empty;

    public static bool isGetExamineSign = false;
    public static bool isExamineMode = false;
    public string BangdingToken = string.Empty;
    public List<int> BdingChannel = new List<int>();
    public string customId = string.Empty;

    public bool IsLoginSdk = false;

    public bool isBdingDraviTraFB = false;
    public static string muguafbtoken = string.Empty;

    /// <summary>
    /// Rebuilt on each GetServerList call, in the order of the JSON "list" array.
    /// </summary>
    public List<ServerInfo> serList = new List<ServerInfo>();
    /// <summary>
    /// Logic ids where the account has a role, refilled by GetServerStatus and read by foreachItem.
    /// </summary>
    public List<int> curListid = new List<int>(); 
    public List<ServerGroup> allServerGroup = new List<ServerGroup>();
    /// <summary>
    /// Scratch reference reused for each entry while GetServerList builds serList.
    /// </summary>
    ServerInfo serTemp;

    public bool IsRelogining;

    /// <summary>
    /// Publishes the singleton; GetInstance and any code that reads instance see null before this
    /// runs.
    /// </summary>
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static AccountControl GetInstance()
    {
        return instance;
    }


    public Account GetAccount()
    {
        return account;
    }
    public bool IsRegister
    {
        get
        {
            return isRegister;
        }
        set
        {
            isRegister = value;
        }
    }
   
	/// <summary>
	/// GETs the logic ids for account.id, so account.id must already be set by a successful login.
	/// A reply of "3;7" makes curListid [3, 7].
	/// </summary>
	public IEnumerator GetServerStatus()
	{
		Debug.Log("GetServerStatus");
		
		Debug.Log(Config.LoginServerURL +Config.GetLogicPlayer + "?account_id=" + account.id);
		WWW loginwww;
		
		loginwww = new WWW(Config.LoginServerURL +Config.GetLogicPlayer + "?account_id=" + account.id);
        
		
		yield return loginwww;
        Debug.Log(loginwww.text.Length + "   **********");
       
		// Only an empty body skips the update; loginwww.error is not checked here.
		if (!String.IsNullOrEmpty(loginwww.text))
		{
            // Each piece must parse as an int. int.Parse throws on an empty or non-numeric piece,
            // which ends the coroutine before foreachItem runs.
            string[] str = loginwww.text.Split(';');
            Debug.Log(loginwww.text+"内容");
            Debug.Log(str.Length+"长度");
            curListid.Clear();
            for (int i = 0; i < str.Length; i++)
            {
                Debug.Log(str[i]+"每一项"); 
                    curListid.Add(int.Parse(str[i]));
            }
            // The flags must be updated before the groups recompute their state, because
            // getGroupState runs on each group afterwards.
            foreachItem();
            for (int i = 0; i < allServerGroup.Count;i++ )
            {
                allServerGroup[i].getGroupState();
            }
            

		}
	}

    /// <summary>
    /// Recomputes isHaveRole for the whole of serList. Every flag is cleared first, so a server
    /// that drops out of curListid loses its mark. A server is then marked when its Logicid equals
    /// any id in the list: with curListid [3, 7], only servers 3 and 7 end up true.
    /// </summary>
    public void foreachItem()
    {
        for (int d = 0; d < serList.Count;d++ )
        {
            serList[d].isHaveRole = false;
        }
        for (int i = 0; i < serList.Count;i++)
        {
            for(int j = 0; j < curListid.Count;j++)
            {
                // Reads curListid through the static instance rather than this object's own field.
                if(serList[i].Logicid.Equals(GetInstance().curListid[j]))
                {
                    serList[i].isHaveRole = true;
                }
            }
        }
    }

    /// <summary>
    /// POSTs the client version, channel, language, device id and isNew=1, then rebuilds serList
    /// from the JSON reply and settles currentServerId. A network error sets isNetError and shows a
    /// tip that offers no reconnection. Success clears isNetError and refreshes the current panel.
    /// </summary>
    public IEnumerator GetServerList()
	{
		Debug.Log("GetServerList");
        WWWForm loginForm = new WWWForm();

        // The method has no name parameter, so this is the name inherited from UnityEngine.Object.
        loginForm.AddField("username", name);

        ResManager.Version clientVersion = ResManager.GetInstance().GetClientVersion();

        loginForm.AddField("v1", clientVersion.version1);
        loginForm.AddField("v2", clientVersion.version2);
        loginForm.AddField("v3", clientVersion.version3);
        loginForm.AddField("channel",GetCustomChannel().ToString());
        String language = PlayerPrefs.GetString("CurLanguage", string.Empty);
        LanguageData td = LanguagePool.GetLanguageData(language);
        // The language field is sent only when the saved "CurLanguage" key resolves to a
        // LanguageData entry.
        if (td != null)
        {
            loginForm.AddField("language", td.id.ToString());
        }
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("isNew", 1);

        Debug.Log("GetServerList: " + clientVersion.version1 + "." + clientVersion.version2 + "." + clientVersion.version3);
		WWW loginWWW;
		loginWWW = new WWW(Config.LoginServerURL +Config.GetServerList, loginForm);
		
		yield return loginWWW;
		
		// An empty error string counts as success, the same test the login coroutines use.
		if(loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			ResManager.GetInstance().isNetError = true;
			TipManager.GetInstance().ShowNoReconnectionTip(0, string.Empty);
		}
		else
		{
			JsonData jd = JsonMapper.ToObject(loginWWW.text);

            // Each entry needs logicid, logicname, logicip as "host:port", and status2. A missing
            // key or a logicip without a colon throws and stops the rebuild partway, after serList
            // was already cleared.
            JsonData tempAll = jd["list"];
			serList.Clear();
            // Starts from the id saved under "logicid", which both login coroutines write;
            // defaultServerId is the fallback when nothing is saved.
            currentServerId = PlayerPrefs.GetInt("logicid", GetInstance().defaultServerId);

            bool isHave = false;
			for(int i=0;i< tempAll.Count;i++)
			{
				JsonData temp = tempAll[i];
				serTemp = new ServerInfo();
                // Indexes count down from the list size: with three entries the first gets 3, the
                // second 2 and the last 1.
                serTemp.index = tempAll.Count - i;
				serTemp.Logicid = (int)temp["logicid"];
				serTemp.Logicname = temp["logicname"].ToString();
				// The host and the port are split from the same "host:port" string; "h:9000" gives
				// Logicip "h" and LogicPort 9000.
				serTemp.Logicip = temp["logicip"].ToString().Split(':')[0];
                serTemp.LogicPort = ushort.Parse(temp["logicip"].ToString().Split(':')[1]);
				// status2 is narrowed to a byte before the cast to ServerState.
				serTemp.Status2 = (ServerState)((byte)(int)temp["status2"]);
				serList.Add(serTemp);
                if (currentServerId == serTemp.Logicid)
                {
                    isHave = true;
                }
			}
            // If the saved id is not in the new list, the first server whose state is not NoOpen
            // is chosen. If every server is NoOpen, currentServerId keeps the saved value even
            // though no such server exists.
            if (!isHave && serList.Count > 0)
            {
                for (int i = 0; i < serList.Count; i++)
                {
                    if (serList[i].Status2 != ServerState.NoOpen)
                    {
                        currentServerId = serList[i].Logicid;
                        break;
                    }
                }

            }

			// Redraws the visible panel so it shows the new list and selection.
			PanelManager.GetInstance().RefrushCurrentPanel();
			ResManager.GetInstance().isNetError = false;

		}
		
	}

    /// <summary>
    /// 获取可进入的服务器列出
    /// </summary>
    /// <returns>服务器列表</returns>
	public List<ServerInfo> GetOpenServerList()
	{
		// Returns a new list on each call, holding the serList entries whose Status2 is anything
		// but NoOpen, in the same order.
		List<ServerInfo> tempList = new List<ServerInfo>();
		foreach (ServerInfo si in serList)
		{
			if(si.Status2 != ServerState.NoOpen)
			{
				tempList.Add(si);
			}
		}
		return tempList;
	}


	/// <summary>
	/// Tears down the network, the player and any guide panel, then logs in again with the name and
	/// password that a successful login saved in PlayerPrefs.
	/// </summary>
	public  void AutoReLogin()
    {
        GameClientNet.NetManager.GetInstance().CloseNet();
        GameManager.GetInstance().ClearPlayer();
        if (GuidePanel.GetInstance() != null)
        {
            NGUITools.Destroy(GuidePanel.GetInstance().gameObject);
        }
        String accountName = PlayerPrefs.GetString("loginName", String.Empty);
        String accountPassword = PlayerPrefs.GetString("loginPassword", String.Empty);
        // loginLogicServer is false, so Login sends the fixed version fields and, on success,
        // shows the start panel instead of reconnecting to the logic server.
        StartCoroutine(GetInstance().Login(accountName, accountPassword, currentServerId, false, ChannelType.Null));
	}
    /// <summary>
    /// 游客登陆
    /// </summary>
    /// <param name="name">账号名</param>
    /// <param name="password">账号密码</param>
    /// <param name="id">服务器ID</param>
    /// <returns></returns>
    public IEnumerator visitorLogin(string name, string password, int id, bool loginLogicServer)
    {
        // Same request and reply handling as Login, with these differences: it always sends the
        // client version and the static Channel, sends no branch, always builds uri, and reports
        // no system points. It also leaves IsLoginSdk and the current panel untouched.
        LoadingControl.GetInstance().StartLoading(1);
        WWWForm loginForm = new WWWForm();

        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        loginForm.AddField("s", string.Empty);
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", id);

        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("channel", (int)Channel);
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        Debug.Log((int)Channel);
        account.name = name;

        WWW loginWWW;
        loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface, loginForm);


        Debug.Log(loginWWW.url);

        yield return loginWWW;
        // Splitting an empty body still gives one empty field, so this log line is also reached on
        // error.
        Debug.Log("Login : " + loginWWW.text.Split(',')[0]);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(22);
        }
        else
        {
            // The chosen server id is saved before the status is checked, so even a rejected login
            // changes the server that GetServerList selects next time.
            PlayerPrefs.SetInt("logicid", id);
            PlayerPrefs.Save();
           
            // A successful reply needs at least four fields, such as "1,1001,h:9000,abc", which
            // sets udid 1001, uri host h with port 9000, and mess "abc". With fewer fields,
            // indexing throws.
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:

                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password); 
                    // uint.Parse throws if the id field is not an unsigned number, which ends the
                    // coroutine after the credentials were already saved.
                    udid = uint.Parse(strList[1]);
                    account.id = udid;

                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // The optional fifth field sets account.isGM. It must fit in a byte, for
                    // example "1,1001,h:9000,abc,1".
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);

                    //登录逻辑服务器
                    if (loginLogicServer)
                    {
                        // Waiting here makes the login coroutine finish only after the socket
                        // connection attempt and any player initialisation.
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else{
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(1);
                    }

                    break;
                case Login_Succeed_Exist_Actor:
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);

                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);

                    //登录逻辑服务器
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        LoadingControl.GetInstance().EndLoading(1);
                    }

                    break;

                // Each failure branch below closes the loading indicator it opened. Unknown status
                // values reach default, which only closes it.
                case Account_Not_Exist:

                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;

                case Account_Locked:

                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;

                case Password_Not_Correct:

                    Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;

                case Data_Ex:

                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case Ser_Ex:

                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;

                case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;

                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }

           
            
        }
    }
    /// <summary>
    /// 登陆接口
    /// </summary>
    /// <param name="name">账号名</param>
    /// <param name="password">账号密码</param>
    /// <param name="id">服务器ID</param>
    /// <returns></returns>
    public IEnumerator Login(string name, string password, int id, bool loginLogicServer,ChannelType curChannel = 0)
    {
        // Starts system point 140 on GameManager's coroutine runner, so that coroutine does not
        // depend on this object's own coroutines.
        GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(140, "FENVONEX_LOGIN_START"));
        LoadingControl.GetInstance().StartLoading(1);
        WWWForm loginForm = new WWWForm();

        loginForm.AddField("username", name);
        loginForm.AddField("password", password);
        loginForm.AddField("s", string.Empty);
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
        loginForm.AddField("sex", "0");
        loginForm.AddField("avatar", "default");
        loginForm.AddField("logicid", id);
        // When loginLogicServer is false, each version part is sent as 99 instead of the client's
        // version.
        if (loginLogicServer)
        {
            loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
            loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
            loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        }
        else
        { 
            loginForm.AddField("v1", 99);
            loginForm.AddField("v2", 99);
            loginForm.AddField("v3", 99);
        }
        // A curChannel of 0, which is the default argument, means the static Channel is sent. Any
        // other value is sent and, on success, is also stored into Channel.
        if (curChannel == (ChannelType)0)
        {
            loginForm.AddField("channel", (int)Channel);
            Debug.Log((int)Channel);
        }
        else
        {
            loginForm.AddField("channel", (int)curChannel);
            Debug.Log((int)curChannel);
        }
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        loginForm.AddField("branch", ((int)BranchChannel).ToString());
        account.name = name;
        WWW loginWWW;
        loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface, loginForm);
        Debug.Log(loginWWW.url);
        
        yield return loginWWW;
        Debug.Log("Login : "+loginWWW.text.Split(',')[0]);
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
			LoadingControl.GetInstance().EndLoading(1);
			TipManager.GetInstance().ShowTip(22);
            GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(141, "FENVONEX_LOGIN_ERROR"));
        }
        else
        {
            // The server id is saved before the reply is examined, as in visitorLogin.
            PlayerPrefs.SetInt("logicid", id);
            PlayerPrefs.Save();
            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;

            // The first field selects the branch, so "4,..." goes to Password_Not_Correct and
            // "1,1001,h:9000,abc" goes to Login_Succeed_Exist_Actor.
            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:

					PlayerPrefs.SetString("loginName", name);
					PlayerPrefs.SetString("loginPassword", password);
					PlayerPrefs.Save();
                    SaveUserInfo(name, password); 
                    udid = uint.Parse(strList[1]);
                    account.id = udid;

                    logic = "http://" + strList[2];
                    mess = strList[3];
                    // The optional fifth field sets isGM, and the full field array is then handed
                    // to GetBangdingInfo.
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }
                    GetBangdingInfo(strList);

                    IsLoginSdk = true;
                    Debug.Log("Regist_Succeed_New_User");

                    // uri is replaced only when the logic server will be contacted; otherwise it
                    // keeps whatever an earlier login set.
                    if (loginLogicServer)
                    {
                        uri = new System.Uri(logic);
                    }
                    if (curChannel != (ChannelType)0)
                    {Channel = curChannel;}

                    //登录逻辑服务器
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        // Without a logic-server login, the start panel is shown and its login
                        // item's OnLoginSDK is called, if both the panel and the item exist.
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        StartPanel startPanel = (StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel);
                        if (startPanel != null && startPanel.GetLoginItem() != null)
                        {
                            startPanel.GetLoginItem().OnLoginSDK();
                        }
                        LoadingControl.GetInstance().EndLoading(1);
                    }
                    // The login type is remembered per area: America stores the
                    // DraviTraCallbackController login type, while Russian and Europe store the
                    // now-current Channel. This runs after LoginLoginServer has finished.
                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(145, "FENVONEX_LOGIN_SUCCESS"));
                    break;

				case Login_Succeed_Exist_Actor:
					PlayerPrefs.SetString("loginName", name);
					PlayerPrefs.SetString("loginPassword", password);
					PlayerPrefs.Save();
                    SaveUserInfo(name, password);
                    IsLoginSdk = true;
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
					logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        account.isGM = byte.Parse(strList[4]);
                    }

                    GetBangdingInfo(strList);
                    Debug.Log("Login_Succeed_Exist_Actor");

                    if (loginLogicServer)
                    {
                    uri = new System.Uri(logic);
                    }
                    if (curChannel != (ChannelType)0)
                    { Channel = curChannel; }
                    //登录逻辑服务器
                    if (loginLogicServer)
                    {
                        yield return StartCoroutine(LoginLoginServer());
                    }
                    else
                    {
                        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
                        StartPanel startPanel = (StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel);
                        if (startPanel != null && startPanel.GetLoginItem() != null)
                        {
                            startPanel.GetLoginItem().OnLoginSDK();
                        }
                        LoadingControl.GetInstance().EndLoading(1);
                    }
                    if (GetInstance().GetAreaType() == AreaType.America)
                    {
                        PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                    }
                    else if (GetInstance().GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(145, "FENVONEX_LOGIN_SUCCESS"));
                    break;
                    
				// Failures report point 142, except Account_Check_Error, which reports 143, and
				// Server_WeiHu, which reports 144.
				case Account_Not_Exist:

                    Debug.Log("Account_Not_Exist");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(142, "FENVONEX_LOGIN_FAILED"));
                    break;

				case Account_Locked:

                    Debug.Log("Account_Locked");
                    TipManager.GetInstance().ShowTip(20078);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(142, "FENVONEX_LOGIN_FAILED"));
                    break;

				case Password_Not_Correct:

					Debug.Log("Password_Not_Correct");
                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(142, "FENVONEX_LOGIN_FAILED"));
                    break;

				case Data_Ex:

                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(142, "FENVONEX_LOGIN_FAILED"));
                    break;
				case Ser_Ex:

                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(142, "FENVONEX_LOGIN_FAILED"));
                break;

				case Account_Check_Error:
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(143, "FENVONEX_LOGIN_CHECK_FAILED"));
					break;

				case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(144, "FENVONEX_LOGIN_WEIHU"));
					break;
				default:
                    LoadingControl.GetInstance().EndLoading(1);
				break;
            }

        }
        // Runs after every branch, including network errors and a finished logic-server login.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 登录逻辑服务器
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoginLoginServer()
    {
            // Needs uri from a successful login; Login builds it only when loginLogicServer was
            // true.
            LoadingControl.GetInstance().StartLoading(1);
            // Port is narrowed to ushort; a uri without an explicit port takes the http default,
            // 80.
            yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port,200));
            if(NetManager.GetInstance().Connected)
			{
				// On a successful connect, the loading indicator is left for the player
				// initialisation to close; only the failure branch ends it here.
				PlayerAction.GetInstance().InitPlayer(udid,mess);
			}
			else
			{
                 // On failure, the indicator is closed, a tip is shown and the network is closed,
                 // so the next attempt starts from a closed connection.
                 Debug.Log("Create connection failed.");
				 LoadingControl.GetInstance().EndLoading(1);
				TipManager.GetInstance().ShowTip(22);
				NetManager.GetInstance().CloseNet();
			}
    }
}
