/*
 * Coroutines that talk to the login server: each one posts a WWWForm to an endpoint under
 * Config.LoginServerURL, waits for the reply, and branches on the first comma-separated field of
 * the reply text. On a successful login the code fills shared state (udid, account.id, mess,
 * account.isGM, uri, Channel, IsLoginSdk). It then either connects to the game server through
 * ConnectServer and PlayerAction.InitPlayer, or hands off to LoginLoginServer or the start panel.
 * Reconnection reads uri, and SetPlayerSex and SetPlayerArea send account.id, so their result
 * depends on a login having set those fields first. Every StartLoading(n) is closed by EndLoading
 * with the same n on the branches that call it: 1 for logins, 400 for registration.
 */
using UnityEngine;
using System.Collections;
using GameClientNet;
using System;
using System.Net.Sockets;
using LitJson;


public partial class AccountControl : MonoBehaviour {


	/// <summary>
	/// Logs in by device ID. When loginLogicServer is true it sends the real client version and
	/// then chains into LoginLoginServer. When it is false it sends placeholder versions and only
	/// opens the start panel. The id parameter is sent as logicid and stored in PlayerPrefs once
	/// the server answers.
	/// </summary>
	public IEnumerator LoginRiBen( int id, bool loginLogicServer )
	{
		//发送检查点(登录检测)
		GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(129, "YOUKE_LOGIN_START"));
		
		// Loading id 1 is matched by EndLoading(1) in the error path, the non-logic-server success
		// path and every failure status below.
		LoadingControl.GetInstance().StartLoading(1, false, 0);

		WWWForm loginForm = new WWWForm();
		loginForm.AddField("s", string.Empty);
		// The device ID goes out twice, as userId here and as idfa further down.
		loginForm.AddField("userId", GameManager.GetDeviceID().ToString());

        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
		loginForm.AddField ("sex", "0");
		loginForm.AddField("avatar", "default");
		loginForm.AddField ("logicid", id);

		// The server receives the three parts of the real client version only when a logic-server
		// login follows.
		if (loginLogicServer) {
			loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
			loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
			loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		
		}
		else {
			// Without a logic-server login, each version part is sent as the fixed value 99
			// instead of the client version.
			loginForm.AddField ("v1", 99);
			loginForm.AddField ("v2", 99);
			loginForm.AddField ("v3", 99);
		}
        
		// The channel field is the constant 1005 whatever the Channel property holds. Channel
		// itself is overwritten only in the success cases.
		loginForm.AddField("channel", (int)1005);
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        loginForm.AddField("branch", ((byte)BranchChannel).ToString());

		Debug.Log((int) Channel);

		account.name = this.name;
        WWW loginWWW = new WWW( Config.LoginServerURL + Config.LoginInterfaceRiBen, loginForm );

		Debug.Log (loginWWW.url);
		// Wait for download to complete
		yield return loginWWW;

		Debug.Log ("Login : " + loginWWW.text);

		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(1);
			TipManager.GetInstance().ShowTip(22);
            GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(130, "YOUKE_LOGIN_ERROR"));
		}
		else
		{
			// logicid is written as soon as the server answers, before the status is read, so it
			// is stored even when the status turns out to be a failure.
			PlayerPrefs.SetInt("logicid", id);
			PlayerPrefs.Save();
			
			string[] strList = loginWWW.text.Split(','); 
			string status = string.Empty;
			string logic = string.Empty;
			status = strList[0];
			
			switch (status)
			{
				// On a new-user registration the channel is forced to Android_RusPrivaLor before
				// the reply fields are read.
				case Regist_Succeed_New_User :
                {
					Channel = ChannelType.Android_RusPrivaLor;
				
					// uint.Parse throws on a non-numeric field. That would stop this coroutine
					// before any of the EndLoading calls below.
					udid = uint.Parse(strList[1]);
					account.id = udid;
                
					if (loginLogicServer) {
						logic = "http://" + strList[2];
					}
                    
					mess = strList[3];
				
					// The fifth field is optional. When it is absent, account.isGM keeps whatever
					// value it already had.
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
                    GetBangdingInfo(strList);

					IsLoginSdk = true;
					Debug.Log("Regist_Succeed_New_User");

					if (loginLogicServer) {
						// uri is replaced only on the logic-server path. Otherwise it keeps its
						// previous value, which Reconnection later inspects.
						uri = new Uri(logic);
					}
					
					if (loginLogicServer) {
						// Yielding on the nested coroutine makes LastLoginType and the success
						// point wait until LoginLoginServer has finished.
						yield return StartCoroutine(LoginLoginServer());
					} else {

						// Without a logic-server login, the start panel is shown and its login
						// item is told the SDK login happened. The loading screen is then closed
						// here, because nothing else will close it.
						PanelManager.GetInstance ().ShowPanel (Config.StartPanel,false, false);
						StartPanel ss =  (StartPanel)PanelManager.GetInstance ().GetPanel (Config.StartPanel);
						if (ss != null && ss.GetLoginItem () != null) {
							ss.GetLoginItem ().OnLoginSDK();		
						}
						LoadingControl.GetInstance().EndLoading(1);//登录成功

					}

                    // The Channel value just forced above is saved as the last login type for
                    // later sessions.
                    PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(134, "YOUKE_LOGIN_SUCCESS"));
					yield break;
                }
                // Same parsing and hand-off as the new-user case. The only difference is that
                // IsLoginSdk is set before the reply fields are parsed rather than after.
                case Login_Succeed_Exist_Actor :
                {
                    
					Channel = ChannelType.Android_RusPrivaLor;
					IsLoginSdk = true;
					udid = uint.Parse(strList[1]);
					account.id = udid;
                
					if (loginLogicServer) {
						logic = "http://" + strList[2];
					}
                    
					mess = strList[3];
				
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
                    
					if (GetAreaType() != AreaType.Russian && GetInstance().GetAreaType() == AreaType.Europe) {
					}

                    GetBangdingInfo(strList);

					Debug.Log("Login_Succeed_Exist_Actor");

					if (loginLogicServer) {
						uri = new Uri(logic);
					}
					
					if (loginLogicServer) {
						yield return StartCoroutine(LoginLoginServer());
					} else {

						PanelManager.GetInstance ().ShowPanel (Config.StartPanel,false, false);
						
						StartPanel ss =  (StartPanel)PanelManager.GetInstance ().GetPanel (Config.StartPanel);
						
						if (ss != null && ss.GetLoginItem () != null) {
							ss.GetLoginItem ().OnLoginSDK();
						}
						LoadingControl.GetInstance().EndLoading(1);//登录成功
					}

                    PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(134, "YOUKE_LOGIN_SUCCESS"));
					yield break;
                }
                // Each failure status shows its own tip, closes loading id 1 and sends point 131.
                // The break exits the switch, which is the end of the coroutine.
                case Account_Not_Exist :
                {
					Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);
                    
					LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(131, "YOUKE_LOGIN_FAILED"));
					break;
                }
                case Account_Locked :
                {
					Debug.Log("Account_Locked");
					TipManager.GetInstance().ShowTip(20078);
					LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(131, "YOUKE_LOGIN_FAILED"));
					break;
                }
                case Password_Not_Correct :
                {
					Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(131, "YOUKE_LOGIN_FAILED"));

					break;
                }
				case "6":
                {
					TipManager.GetInstance().ShowTip(20074);
					LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(131, "YOUKE_LOGIN_FAILED"));
					break;
                }
				case "7":
                {
					// This status shows a version error tip built from config string 2537 rather
					// than a numbered tip.
					TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
					LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(131, "YOUKE_LOGIN_FAILED"));
					break;
                }
                case "9":
                {
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    // Status "9" reports point 132 instead of 131.
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(132, "YOUKE_LOGIN_CHECK_FAILED"));
                    break;
                }
                // Server_WeiHu reports point 133 and shows tip 50020.
                case Server_WeiHu:
                {
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(133, "YOUKE_LOGIN_WEIHU"));
                    break;
                }
                // An unrecognised status shows the generic tip 22 and closes loading, but sends no
                // system point.
                default:
                {
					TipManager.GetInstance().ShowTip(22);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
                }
			}
			    
		}
	}

	/// <summary>
	/// Registers a named account. curChanel falls back to default(ChannelType), whose integer value
	/// is 0, so callers can omit it to use the current Channel. The result switch compares literal
	/// status strings, and EndLoading(400) runs after the switch for every status.
	/// </summary>
	public IEnumerator Regist(string name, string password, string idfa = "", ChannelType curChanel = default(ChannelType)) {
		LoadingControl.GetInstance().StartLoading(400, false, 0);
		
		WWWForm registForm = new WWWForm();
		registForm.AddField("username", name);
		registForm.AddField("password", password);
		account.name = name;
		// A zero channel means "not given": the form then carries the Channel property. Otherwise
		// it carries curChanel, which also replaces Channel once registration succeeds.
		if ((int)curChanel == 0) {
			registForm.AddField("channel", (int)Channel);
			Debug.Log((int)Channel);
		} else {
			registForm.AddField("channel", (int)curChanel);
			Debug.Log((int)curChanel);
		}
        
        registForm.AddField("idfa",idfa);

		WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistInterface, registForm);

		yield return registWWW;

		// On a transport error, loading 400 is closed here and the parsing branch, with its own
		// EndLoading(400), is skipped.
		if (registWWW.error != null && !registWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(400);

			TipManager.GetInstance().ShowTip(22);
		}
		else
		{

			string[] strList = registWWW.text.Split(','); 
			string status = string.Empty;
			string logic = string.Empty;
			status = strList[0];
			
            #region 可以注册
            switch (status)
			{
			// On success the credentials are saved to PlayerPrefs and passed to SaveUserInfo
			// before the reply fields are parsed. If field parsing throws, the credentials are
			// therefore already saved.
			case "0": //Regist_Succeed_New_User :
            {
                    PlayerPrefs.SetString("loginName", name);
                    PlayerPrefs.SetString("loginPassword", password);
                    PlayerPrefs.Save();
                    SaveUserInfo(name, password);
					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];
					
					Debug.Log("Regist_Succeed");
					TipManager.GetInstance().ShowTip(20080);

					// Channel is changed only when the caller passed a non-zero channel, matching
					// the choice made for the form field.
					if ((int)curChanel != 0)
					{
						Channel = curChanel;
					}
                    
                    // The start panel's login item is notified before the server list panel opens.
                    // If the start panel or its login item is missing, the notification is
                    // skipped.
                    StartPanel startpanel = (StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel);
                    if (startpanel != null && startpanel.GetLoginItem() != null)
                    {
                        startpanel.GetLoginItem().OnLoginSDK();
                        
                    }
					PanelManager.GetInstance().ShowPanel(Config.ServersPanel,false,false);
					IsLoginSdk = true;
					GameManager.GetInstance().isVisitorLogin = true;
					
					if (GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe) {
					}
					else if (GetAreaType() == AreaType.Formosa) {

					}
					break;
                }
                // Status "3" only logs and shows no tip, unlike status "4".
                case "3": //Account_Locked :
                {
					Debug.Log("Account_Locked");
					break;
                }
                case "4": //Password_Not_Correct :
                {
					Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					break;
                }
                case "5": //Account_Exist_On_Regist :
                {
					Debug.Log("Account_Exist");
					TipManager.GetInstance().ShowTip(20079);
					break;
                }
				case "6":
                {
					TipManager.GetInstance().ShowTip(20074);
					break;
                }
				case "7":
                {
					TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
					break;
                }
                case "8":
                {
                    TipManager.GetInstance().ShowTip(41051);
                    break;
                }
			}

			// Reached for every status, including ones no case matches, so loading 400 is closed
			// whenever the reply was received and parsed.
			LoadingControl.GetInstance().EndLoading(400);
            #endregion
		}
	}

	/// <summary>
	/// One-step registration for a generated guest name and password. On status "5" (name already
	/// taken) it may fall back to logging in with the same credentials.
	/// </summary>
	public IEnumerator GuestRegist(string name, string password, string idfa = "") {
		LoadingControl.GetInstance().StartLoading(400, false, 0);
		
		WWWForm registForm = new WWWForm();
		registForm.AddField("username", name);
		registForm.AddField("password", password);
		account.name = name;
		registForm.AddField("channel", (int)Channel);
        // idfa is added to the form only for the App_Store channel, so other channels post no idfa
        // field at all.
        if (Channel == ChannelType.App_Store) {
			registForm.AddField("idfa", idfa);
		}
		WWW registWWW = new WWW(Config.LoginServerURL + Config.RegistInterface, registForm);
		
		yield return registWWW;
		
		if (registWWW.error != null && !registWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(400);
			
			TipManager.GetInstance().ShowTip(22);
		}
		else
		{
			string[] strList = registWWW.text.Split(','); 
			string status = string.Empty;
			string logic = string.Empty;
			status = strList[0];
			
			switch (status)
			{
			// Mirrors Regist's success case, except that the start panel's login item is not
			// notified and Channel is never changed.
			case "0"://Regist_Succeed_New_User :
				{
					PlayerPrefs.SetString("loginName", name);
                    Debug.Log("loginName="+"}}}}}}}}}"+name);
					PlayerPrefs.SetString("loginPassword", password);
					PlayerPrefs.Save();
                    SaveUserInfo(name, password);
					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];

					Debug.Log("Regist_Succeed");
					TipManager.GetInstance().ShowTip(20080);
					PanelManager.GetInstance().ShowPanel(Config.ServersPanel,false,false);
					GameManager.GetInstance().isVisitorLogin = true;

					IsLoginSdk = true;
					
					if (GetAreaType() != AreaType.Russian && GetInstance().GetAreaType() == AreaType.Europe) {
					}
					
					break;
				}
			case "3"://Account_Locked :
				{
					Debug.Log("Account_Locked");
					break;
				}
			case "4"://Password_Not_Correct :
				{
					Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					break;
				}
			case "5"://Account_Exist_On_Regist :
				{
					//一键注册如果失败即已存在
					string loginName = PlayerPrefs.GetString("loginName");
					// PlayerPrefs.GetString returns an empty string when the key is missing, which
					// is what the check below tests for.
					string loginPassword = PlayerPrefs.GetString("loginPassword");
					
					// The fallback login happens only when no name is stored. If credentials
					// already exist, status "5" does nothing beyond closing the loading screen.
					if (loginName == null || loginName.Equals(string.Empty)) {
                        
						Debug.Log("Account_Exist_On_Regist + loginname ");
						PlayerPrefs.SetString("loginName", name);
						PlayerPrefs.SetString("loginPassword", password);
						PlayerPrefs.Save();
                        SaveUserInfo(name, password);
                        // Login is started on this component and not awaited. EndLoading(400)
                        // below therefore runs while that login is still in progress, and the
                        // login uses currentServerId as its server.
                        StartCoroutine(GetInstance().Login(name, password, GetInstance().currentServerId, true, ChannelType.Null));
					}
					
					break;
				}
			case "6":
				{
					TipManager.GetInstance().ShowTip(20074);
					break;
				}
			case "7":
				{
					TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
					break;
				}
                        case "8":
                            {
                                TipManager.GetInstance().ShowTip(41051);
                                break;
                            }
			}
			
			LoadingControl.GetInstance().EndLoading(400);
		}
	}

	/// <summary>
	/// Chooses the tip to show after a lost connection. A uri with a non-empty host means a game
	/// server address is known, so the reconnection tip is offered; otherwise tip 23 is shown. Both
	/// paths close loading id 0 and refresh the current panel.
	/// </summary>
	public IEnumerator Reconnection() {
		// uri is checked for null before Host is read, so a session that never reached a game
		// server falls through to tip 23.
		if (uri != null && uri.Host != null && !uri.Host.Equals(string.Empty)) {
            TipManager.GetInstance().ShowReconnectionTip();
            LoadingControl.GetInstance().EndLoading(0);
            PanelManager.GetInstance().RefrushCurrentPanel();
            yield break;
		}
        TipManager.GetInstance().ShowTip(23);
        LoadingControl.GetInstance().EndLoading(0);
        PanelManager.GetInstance().RefrushCurrentPanel();
	}
    

	
	/// <summary>
	/// Posts the chosen sex for the current account.id. The reply is only logged; only a transport
	/// error is surfaced, as tip 22.
	/// </summary>
	public IEnumerator SetPlayerSex(byte sex) {

		
		WWWForm sexForm = new WWWForm();
		sexForm.AddField("udid", account.id.ToString());
		sexForm.AddField("sex", sex.ToString());
		
		WWW sexWWW = new WWW(Config.LoginServerURL + Config.SetPlayerSexInterface, sexForm);

		yield return sexWWW;
		Debug.Log("Receive JSON : " + sexWWW.text);

		if (sexWWW.error != null && !sexWWW.error.Equals(string.Empty))
		{
			TipManager.GetInstance().ShowTip(22);
		}
	}
	
	/// <summary>
	/// Note the mapping: provinceID is sent as "district" and areaID as "city". Both ushort values
	/// go into the integer form fields.
	/// </summary>
	public IEnumerator SetPlayerArea(ushort areaID, ushort provinceID) {
		WWWForm iconForm = new WWWForm();
		iconForm.AddField("udid", account.id.ToString());
		iconForm.AddField("district", provinceID);
		iconForm.AddField("city", areaID);
		
		WWW iconWWW = new WWW(Config.LoginServerURL + Config.SetPlayerAreaInterface, iconForm);
		
		yield return iconWWW;
		Debug.Log("Receive JSON : " + iconWWW.text);
		
		if (iconWWW.error != null && !iconWWW.error.Equals(string.Empty))
		{
			TipManager.GetInstance().ShowTip(22);
		}
	}
	
	/// <summary>
	/// Forwards the name change to PlayerAction; no login-server request is made here.
	/// </summary>
	public void SetPlayerName(string name) {
		PlayerAction.GetInstance().SetPlayerName(name);
	}




	/// <summary>
	/// Logs in with an external id and nickname. On success it connects straight to the game server
	/// through ConnectServer instead of LoginLoginServer. There is no StartLoading call here.
	/// </summary>
	public IEnumerator Login91(string Id91, string name91) {

		
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("spid", Id91);
		loginForm.AddField("nickname", name91);
        loginForm.AddField("latitude", account.latitude);
        loginForm.AddField("longitude", account.longitude);
		loginForm.AddField("avatar", "default");
		account.name = name91;

		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterface91, loginForm);

		// Wait for download to complete
		yield return loginWWW;
		Debug.Log("Receive JSON : " + loginWWW.text);

		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			TipManager.GetInstance().ShowTip(22);
		}
		else
		{

			JsonData jsonData = loginWWW.text.TrimStart().StartsWith("{") ? JsonMapper.ToObject(loginWWW.text) : null;
			
			string[] strList = loginWWW.text.Split(','); 
			string status = string.Empty;
			string logic = string.Empty;
			status = strList[0];
			
			switch (status)
			{
				
				case "0"://Regist_Succeed_New_User :
				{
					// Same field layout as the other logins: status, udid, host:port, mess and an
					// optional isGM.
					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];
					
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
					
					Debug.Log("Regist_Succeed_New_User");
					
					uri = new Uri(logic);
					// The nested coroutine is awaited, so the Connected check below sees the
					// finished connection attempt. The third argument, 200, is passed through
					// unchanged.
					yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
					
					// Only a live connection leads to InitPlayer with the parsed udid and mess.
					// Otherwise the network is closed so no half-open socket remains.
					if (NetManager.GetInstance().Connected) {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
					} else {

						Debug.Log("Create connection failed.");
						TipManager.GetInstance().ShowTip(22);
						NetManager.GetInstance().CloseNet();
					}
					
					yield break;
				}
				case Login_Succeed_Exist_Actor :
				{
					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];
					
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
					
					Debug.Log("Login_Succeed_Exist_Actor");
					
					uri = new Uri(logic);
					yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
					
					if (NetManager.GetInstance().Connected) {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
					} else {
						Debug.Log("Create connection failed.");
						TipManager.GetInstance().ShowTip(22);
						NetManager.GetInstance().CloseNet();
					}
					
					yield break;
				}
				// Statuses "2", "3" and "4" only log and stop; this login shows no tip for them.
				case "2"://Account_Not_Exist :
				{
					Debug.Log("Account_Not_Exist");
					yield break;
				}
				case "3"://Account_Locked :
				{
					Debug.Log("Account_Locked");
					yield break;
				}
				case "4"://Password_Not_Correct :
				{
					Debug.Log("Password_Not_Correct");
					yield break;
				}
                    case "9":
                    {
                        TipManager.GetInstance().ShowTip(20082);
                        LoadingControl.GetInstance().EndLoading(1);
                        yield break;
                    }
                    case Server_WeiHu: {
                        TipManager.GetInstance().ShowTip(50020);
                        LoadingControl.GetInstance().EndLoading(1);
                        yield break;
                    }
				default:
				{
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			}
		}
	}

	/// <summary>
	/// Login through the LJ endpoint, with a token and product code from the caller. It sends the
	/// client version and GetCustomChannel's value, and on success connects to the game server as
	/// Login91 does. Errors here use tip 20054 instead of the generic 22.
	/// </summary>
	public IEnumerator LoginLJ( string productCode, string token,string channelId, string channelLabel, string userId, int logicid, string channeluid) {
        
		int customChannel = GetCustomChannel();
		
		LoadingControl.GetInstance().StartLoading(1, false, 0);
		
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("productCode",productCode);
        loginForm.AddField("token",token);
		// The channel field comes from the channelId argument, not from the Channel property.
		loginForm.AddField("channel", channelId);
		loginForm.AddField("userId", userId);
        
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("customChannel", customChannel);
		loginForm.AddField("logicid", logicid);
        
        loginForm.AddField("channeluid",channeluid);
		Debug.Log (channelId);
        
	
		account.name = this.name;
        
		WWW loginWWW = new WWW( Config.LoginServerURL + Config.LoginInterfaceLJ, loginForm );
		
		Debug.Log (loginWWW.url);
		// Wait for download to complete
		yield return loginWWW;
		
		Debug.Log ("Login : " + loginWWW.text);

		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(1);
		
			TipManager.GetInstance().ShowTip(20054);
			
		}
		else
		{
            
			// As in LoginRiBen, logicid is stored once the server answers, regardless of the
			// status that follows.
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			
			string[] strList = loginWWW.text.Split(','); 
			string status = string.Empty;
			string logic = string.Empty;
			status = strList[0];
			
			switch (status)
			{
			// Parses the reply exactly as the other logins do, then awaits ConnectServer with the
			// parsed host and port.
			case "0"://Regist_Succeed_New_User :
				{
					
					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
					
					Debug.Log("Regist_Succeed_New_User");

					
					uri = new Uri(logic);
					yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
					
					if (NetManager.GetInstance().Connected) {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
					} else {

						// A failed connection closes loading 1, shows tip 20054 and shuts the
						// network down. The user stays on the current screen.
						Debug.Log("Create connection failed.");
						LoadingControl.GetInstance().EndLoading(1);
						
						TipManager.GetInstance().ShowTip(20054);
                        
						NetManager.GetInstance().CloseNet();
					}
					
					yield break;
				}
			case "1"://Login_Succeed_Exist_Actor :
				{
					
					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];
					
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
					
					Debug.Log("Login_Succeed_Exist_Actor");
					
					uri = new Uri(logic);

					yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
					
					if (NetManager.GetInstance().Connected) {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
					} else {

						Debug.Log("Create connection failed.");
						LoadingControl.GetInstance().EndLoading(1);
						
						TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
					}
					
					yield break;
				}
			// Failure statuses each show a tip and close loading 1. "2" and "4" share tip 21.
			case "2"://Account_Not_Exist :
				{
					Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "3"://Account_Locked :
				{
					Debug.Log("Account_Locked");
					TipManager.GetInstance().ShowTip(20078);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "4"://Password_Not_Correct :
				{
					Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "6":
				{
					TipManager.GetInstance().ShowTip(20074);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "7":
				{
					TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
                    case "9":
                    {
                        TipManager.GetInstance().ShowTip(20082);
                        LoadingControl.GetInstance().EndLoading(1);
                        yield break;
                    }
                    case Server_WeiHu: {
                        TipManager.GetInstance().ShowTip(50020);
                        LoadingControl.GetInstance().EndLoading(1);
                        yield break;
                    }
				default:
				{
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			}
		}
	}

	/// <summary>
	/// Login through the UC endpoint with a session id. It mirrors LoginLJ's parsing, connection
	/// and tips, but sends the Channel property as customChannel.
	/// </summary>
	public IEnumerator LoginUC(string sid, int logicid) {
        
		int customChannel = 0;
		
		LoadingControl.GetInstance().StartLoading(1, false, 0);
		
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("sid",sid);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		// Channel is cast to short and sent as text. Debug.Log below prints the enum name, not
		// this number.
		loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
		
		account.name = this.name;
		Debug.Log("customChannel : " + Channel);
        
		WWW loginWWW = new WWW( Config.LoginServerURL + Config.LoginInterfaceUC, loginForm );
		
		Debug.Log (loginWWW.url);
		// Wait for download to complete
		yield return loginWWW;
		
		Debug.Log ("Login : " + loginWWW.text);
		
		if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		{
			LoadingControl.GetInstance().EndLoading(1);
			
			TipManager.GetInstance().ShowTip(20054);
		}
		else
		{
			// logicid is persisted before parsing, as in the other logins.
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			
			string[] strList = loginWWW.text.Split(','); 
			string status = string.Empty;
			string logic = string.Empty;
			status = strList[0];
			
			switch (status)
			{
			case "0"://Regist_Succeed_New_User :
				{
					
					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
					
					Debug.Log("Regist_Succeed_New_User");
					
					uri = new Uri(logic);
					// The connection attempt is awaited before Connected is checked. A failure
					// closes loading 1 and the network.
					yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
					
					if (NetManager.GetInstance().Connected) {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
					} else {
						Debug.Log("Create connection failed.");
						LoadingControl.GetInstance().EndLoading(1);
						
						TipManager.GetInstance().ShowTip(20054);
						NetManager.GetInstance().CloseNet();
					}
					
					yield break;
				}
			case "1"://Login_Succeed_Exist_Actor :
				{

					udid = uint.Parse(strList[1]);
					account.id = udid;
					logic = "http://" + strList[2];
					mess = strList[3];
					
					if (strList.Length > 4) {
						account.isGM = byte.Parse (strList[4]);
					}
					
					Debug.Log("Login_Succeed_Exist_Actor");
					
					uri = new Uri(logic);
					
					yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

					if (NetManager.GetInstance().Connected) {
						
						PlayerAction.GetInstance().InitPlayer(udid, mess);
					} else {
						Debug.Log("Create connection failed.");
						LoadingControl.GetInstance().EndLoading(1);
						
						TipManager.GetInstance().ShowTip(20054);
						NetManager.GetInstance().CloseNet();
					}
					
					yield break;
				}
			// Failure statuses close loading 1 with the same tips as LoginLJ. Unknown statuses
			// only close loading.
			case "2"://Account_Not_Exist :
				{
					Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "3"://Account_Locked :
				{
					Debug.Log("Account_Locked");
					TipManager.GetInstance().ShowTip(20078);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "4"://Password_Not_Correct :
				{
					Debug.Log("Password_Not_Correct");
					TipManager.GetInstance().ShowTip(21);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "6":
				{
					TipManager.GetInstance().ShowTip(20074);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			case "7":
				{
					TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
                    case "9":
                    {
                        TipManager.GetInstance().ShowTip(20082);
                        LoadingControl.GetInstance().EndLoading(1);
                        yield break;
                    }
                    case Server_WeiHu: {
                        TipManager.GetInstance().ShowTip(50020);
                        LoadingControl.GetInstance().EndLoading(1);
                        yield break;
                    }
				default:
				{
					LoadingControl.GetInstance().EndLoading(1);
					yield break;
				}
			}
		}
	}
	
}
