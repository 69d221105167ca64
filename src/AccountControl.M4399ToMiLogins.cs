/*
 * Runs the login handshake for six sign-in channels as Unity coroutines that differ only in the
 * identity fields they post and, in one case, the channel number sent. Each raises a loading
 * indicator with argument 1, posts the credential, the three client version parts, a numeric
 * channel and logicid to the login server, and waits for the reply. A reply that arrives is split
 * on commas, and its first field picks a switch branch. The two success branches fill udid, mess,
 * uri and account.id, wait for ConnectServer, and call PlayerAction.InitPlayer only if NetManager
 * reports a connection. The other branches end the indicator, most after showing a tip. All
 * coroutines write the same instance fields, so each login overwrites what the previous one left.
 */
using UnityEngine;
using System.Collections;
using GameClientNet;

public partial class AccountControl : MonoBehaviour
{
	/// <summary>
	/// Returns an IEnumerator, so it only runs when handed to StartCoroutine. uid and state are
	/// posted unchanged. It suspends once on the HTTP request and, for a success status, once more
	/// on ConnectServer.
	/// </summary>
	public IEnumerator LoginM4399(  string uid, string state, int logicid)
	{
		// The indicator is raised before anything can fail, so each branch that finishes without a
		// live connection calls EndLoading with the same argument 1 to clear it.
		LoadingControl.GetInstance().StartLoading(1, false);
		
		// Giving WWW a WWWForm makes the request a POST. The int overload of AddField, used for
		// logicid, sends the number as decimal text.
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("state", state);
		loginForm.AddField("uid", uid);
		// Each of v1, v2 and v3 comes from its own GetClientVersion call.
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		// Channel is cast to short before ToString, so the server receives its numeric value as
		// decimal text.
		loginForm.AddField("customChannel", ((short) Channel).ToString());
		loginForm.AddField("logicid", logicid);
		// account.name is set before the request goes out, so it changes even when the login is
		// later rejected.
		account.name = name;
        
		Debug.Log("customChannel : " + Channel);
		// The endpoint is Config.LoginServerURL plus this channel's interface path. That path and
		// the posted identity fields are what set each coroutine in this file apart from the
		// others.
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceM4399, loginForm);
        Debug.Log(loginWWW.url);
        // Suspends until the download completes or fails. text and error are read only after this
        // point.
        yield return loginWWW;
        Debug.Log("Login : " + loginWWW.text);

        // A null or empty error means the transport succeeded. Any other error ends loading and
        // shows tip 20054 without parsing, so logicid is not saved.
        if (loginWWW.error != null && !(loginWWW.error.Equals(string.Empty)))
        {
            //无法连接到服务器
            LoadingControl.GetInstance().EndLoading(1);
			TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
			// This runs before the status is examined, so logicid is stored for every reply that
			// arrives, rejections and version errors included. PlayerPrefs.Save writes it to disk
			// right away.
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			string status = string.Empty;
			string logic = string.Empty;
			// Fields are comma-separated, so a comma inside any field, mess included, shifts every
			// later index. Split always returns at least one element, so strList[0] exists even
			// for a reply with no comma.
			string[] strList = loginWWW.text.Split(',');
			status = strList[0];
			
            // A string switch needs constant labels, so Regist_Succeed_New_User and the other
            // names must be string constants. None of them may equal "6", "7" or "9", or the
            // duplicate label would not compile.
            switch (status)
            {
                // Success layout is status, account id, game server host:port, mess, then an
                // optional fifth field. Indexes 1 to 3 are read unconditionally, so a success
                // reply needs at least four fields or the indexing throws.
                case Regist_Succeed_New_User:
                    // uint.Parse accepts decimal digits within the unsigned 32-bit range and
                    // throws otherwise, before account.id or uri is touched. The same value goes
                    // to both udid and account.id.
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
					mess = strList[3];

					// With exactly four fields, account.isGM keeps whatever an earlier login on
					// this object set. byte.Parse accepts 0 through 255.
					if (strList.Length>4)
                    { account.isGM = byte.Parse(strList[4]); }
					
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);
                    // Yielding the coroutine returned by StartCoroutine waits for ConnectServer to
                    // finish, so the Connected check below sees this attempt's result. The port is
                    // cast to ushort, which holds every valid port number, and 200 is passed
                    // unchanged.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

					// On the connected path, InitPlayer receives udid and mess, and this coroutine
					// does not end the loading indicator itself.
					if (NetManager.GetInstance().Connected)
                    {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        // A failed connection ends loading and shows tip 20054, the same tip as a
                        // transport error, then calls CloseNet.
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
						TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Handled exactly like the new-user branch. Only the logged label differs, so an
                // edit to one branch must be copied to the other.
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
					mess = strList[3];

                    if (strList.Length > 4)
                    { account.isGM = byte.Parse(strList[4]); }

                    Debug.Log("Login_Succeed_Exist_Actor");
                    // System.Uri throws on a host:port it cannot parse. Because that happens
                    // before ConnectServer, no connection is tried, but udid, account.id and mess
                    // have already been overwritten.
                    uri = new System.Uri(logic);
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

					if (NetManager.GetInstance().Connected)
                    {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);

						TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                // Account_Not_Exist and Password_Not_Correct both show tip 21, so the player sees
                // the same message for either.
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");
					TipManager.GetInstance().ShowTip(21);

                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // Rejection branches show the tip before ending loading, the reverse of the order
                // in the transport-error branch.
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
                // The literal statuses log nothing of their own, so the raw reply logged after the
                // request is their only trace.
                case "6":
					TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "7":
                    // This is the only branch that calls ShowVersionErrorTip. It passes the text
                    // stored at key 2537 in Config.ConfigString rather than a tip id.
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                case "9":
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                // Like the other rejections, this branch leaves udid, mess, uri and account.id as
                // an earlier login set them.
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break; 
                // A status that matches no label ends loading without a tip or a log line of its
                // own.
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
	}
	
	
	
	
	
	
	/// <summary>
	/// Same sequence as the first coroutine. The credential goes out as token plus openId, and
	/// openId carries the username argument.
	/// </summary>
	public IEnumerator LoginKugou(string token, string username, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(1, false);
		
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("token", token);
		loginForm.AddField("openId", username);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("customChannel", ((short) Channel).ToString());
		loginForm.AddField("logicid", logicid);
		account.name = name;
		
		Debug.Log("customChannel : " + Channel);
		// The request goes to Config.LoginServerURL plus this channel's own interface path.
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceKugou, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);
		
		// Same transport check: a request that never reached the server ends here with tip 20054,
		// and nothing is saved or parsed.
		if (loginWWW.error != null && !(loginWWW.error.Equals(string.Empty)))
		{
			//无法连接到服务器
			LoadingControl.GetInstance().EndLoading(1);
			TipManager.GetInstance().ShowTip(20054);
		}
		else
		{
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			string status = string.Empty;
			string logic = string.Empty;
			string[] strList = loginWWW.text.Split(',');
			status = strList[0];
			
			switch (status)
			{
			// Uses the same four-or-five-field success layout as the first coroutine, so indexes 1
			// to 3 must be present.
			case Regist_Succeed_New_User:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				
				if (strList.Length>4)
				{ account.isGM = byte.Parse(strList[4]); }
				
				Debug.Log("Regist_Succeed_New_User");
				uri = new System.Uri(logic);
				// While this yield is pending, other coroutines on this object may run and
				// overwrite udid, mess or uri, because every login method shares those fields.
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				
				if (NetManager.GetInstance().Connected)
				{
					PlayerAction.GetInstance().InitPlayer(udid, mess);
				}
				else
				{
					Debug.Log("Create connection failed.");
					LoadingControl.GetInstance().EndLoading(1);
					TipManager.GetInstance().ShowTip(20054);
					NetManager.GetInstance().CloseNet();
				}
				break;
			case Login_Succeed_Exist_Actor:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				
				if (strList.Length > 4)
				{ account.isGM = byte.Parse(strList[4]); }
				
				Debug.Log("Login_Succeed_Exist_Actor");
				uri = new System.Uri(logic);
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				
				if (NetManager.GetInstance().Connected)
				{
					PlayerAction.GetInstance().InitPlayer(udid, mess);
				}
				else
				{
					Debug.Log("Create connection failed.");
					LoadingControl.GetInstance().EndLoading(1);
					
					TipManager.GetInstance().ShowTip(20054);
					NetManager.GetInstance().CloseNet();
				}
				break;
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
			case "6":
				TipManager.GetInstance().ShowTip(20074);
				LoadingControl.GetInstance().EndLoading(1);
				break;
			case "7":
				// Every coroutine here maps status "7" to key 2537, so changing the message only
				// needs that Config.ConfigString entry.
				TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
				LoadingControl.GetInstance().EndLoading(1);
				break;
			case "9":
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
	/// Posts only openId as the identity field. Everything else, from the version parts to the
	/// status handling, matches the first coroutine.
	/// </summary>
	public IEnumerator LoginTencent(string openId,  int logicid)
	{
		LoadingControl.GetInstance().StartLoading(1, false);
		
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("openId", openId);

		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("customChannel", ((short) Channel).ToString());
		loginForm.AddField("logicid", logicid);


		account.name = name;
		
		Debug.Log("customChannel : " + Channel);
		// The endpoint path is this channel's own interface constant on the shared login server
		// URL.
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceTencent, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);
		
		if (loginWWW.error != null && !(loginWWW.error.Equals(string.Empty)))
		{
			//无法连接到服务器
			LoadingControl.GetInstance().EndLoading(1);
			TipManager.GetInstance().ShowTip(20054);
		}
		else
		{
			// The stored value is the logicid this request posted, whatever the server replies.
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			string status = string.Empty;
			string logic = string.Empty;
			string[] strList = loginWWW.text.Split(',');
			status = strList[0];
			
			switch (status)
			{
			case Regist_Succeed_New_User:
				// A non-numeric or negative id makes uint.Parse throw here, and the exception ends
				// the coroutine before any later step runs.
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				
				if (strList.Length>4)
				{ account.isGM = byte.Parse(strList[4]); }
				
				Debug.Log("Regist_Succeed_New_User");
				uri = new System.Uri(logic);
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				
				// After ConnectServer returns, NetManager's Connected flag is the only signal this
				// branch reads to decide success.
				if (NetManager.GetInstance().Connected)
				{
					PlayerAction.GetInstance().InitPlayer(udid, mess);
				}
				else
				{
					Debug.Log("Create connection failed.");
					LoadingControl.GetInstance().EndLoading(1);
					TipManager.GetInstance().ShowTip(20054);
					NetManager.GetInstance().CloseNet();
				}
				break;
			case Login_Succeed_Exist_Actor:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				
				if (strList.Length > 4)
				{ account.isGM = byte.Parse(strList[4]); }
				
				Debug.Log("Login_Succeed_Exist_Actor");
				uri = new System.Uri(logic);
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				
				if (NetManager.GetInstance().Connected)
				{
					PlayerAction.GetInstance().InitPlayer(udid, mess);
				}
				else
				{
					Debug.Log("Create connection failed.");
					LoadingControl.GetInstance().EndLoading(1);
					
					TipManager.GetInstance().ShowTip(20054);
					NetManager.GetInstance().CloseNet();
				}
				break;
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
	/// Unlike the others, this coroutine does not read Channel. It always posts the value of
	/// ChannelType.Android_UC as customChannel, together with sid.
	/// </summary>
	public IEnumerator LoginUCTest( string sid, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(1, false);
		
		WWWForm loginForm = new WWWForm();
		loginForm.AddField("sid", sid);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		// ChannelType.Android_UC is cast to short and sent as decimal text, whatever Channel
		// currently holds.
		loginForm.AddField("customChannel", ((short)ChannelType.Android_UC).ToString());
		loginForm.AddField("logicid", logicid);
		account.name = name;
		
		// The log shows ChannelType.Android_UC as well, so it matches the posted field rather than
		// Channel.
		Debug.Log("customChannel : " + ChannelType.Android_UC);
		// The path comes from Config.LoginInterfaceUC, joined to the same login server base URL.
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceUC, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);
		
		if (loginWWW.error != null && !(loginWWW.error.Equals(string.Empty)))
		{
			//无法连接到服务器
			LoadingControl.GetInstance().EndLoading(1);
			TipManager.GetInstance().ShowTip(20054);
		}
		else
		{
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			string status = string.Empty;
			string logic = string.Empty;
			string[] strList = loginWWW.text.Split(',');
			status = strList[0];
			
			switch (status)
			{
			case Regist_Succeed_New_User:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				
				// A fifth field sets account.isGM. Any sixth or later field is ignored by every
				// coroutine in this file.
				if (strList.Length>4)
				{ account.isGM = byte.Parse(strList[4]); }
				
				Debug.Log("Regist_Succeed_New_User");
				uri = new System.Uri(logic);
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				
				if (NetManager.GetInstance().Connected)
				{
					PlayerAction.GetInstance().InitPlayer(udid, mess);
				}
				else
				{
					Debug.Log("Create connection failed.");
					LoadingControl.GetInstance().EndLoading(1);
					TipManager.GetInstance().ShowTip(20054);
					NetManager.GetInstance().CloseNet();
				}
				break;
			case Login_Succeed_Exist_Actor:
				udid = uint.Parse(strList[1]);
				account.id = udid;
				logic = "http://" + strList[2];
				mess = strList[3];
				
				if (strList.Length > 4)
				{ account.isGM = byte.Parse(strList[4]); }
				
				Debug.Log("Login_Succeed_Exist_Actor");
				// strList[2] is expected as host or host:port. Without a port, the http scheme
				// prepended above makes uri.Port 80.
				uri = new System.Uri(logic);
				yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
				
				if (NetManager.GetInstance().Connected)
				{
					PlayerAction.GetInstance().InitPlayer(udid, mess);
				}
				else
				{
					Debug.Log("Create connection failed.");
					LoadingControl.GetInstance().EndLoading(1);
					
					TipManager.GetInstance().ShowTip(20054);
					NetManager.GetInstance().CloseNet();
				}
				break;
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
	/// Posts ssoid and token as identity fields, with token added last. AddField order only affects
	/// the order of fields in the POST body.
	/// </summary>
	public IEnumerator LoginOppo(string ssoid, string token, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
		loginForm.AddField("ssoid", ssoid);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
        loginForm.AddField("token", token);
		account.name = name;

		Debug.Log("customChannel : " + Channel);
		// The endpoint is this channel's interface path on the shared login server URL.
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceOppo, loginForm);
        Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !(loginWWW.error.Equals(string.Empty)))
        {
            //无法连接到服务器
            LoadingControl.GetInstance().EndLoading(1);
			TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			string status = string.Empty;
			string logic = string.Empty;
			// Parsing starts only after the transport check and the logicid save, exactly as in
			// the other coroutines.
			string[] strList = loginWWW.text.Split(',');
			status = strList[0];
			
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
					mess = strList[3];

					if (strList.Length>4)
                    { account.isGM = byte.Parse(strList[4]); }
					
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);
                    // A reply whose host field parses but names an unreachable server lands in the
                    // else branch below once ConnectServer finishes.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

					if (NetManager.GetInstance().Connected)
                    {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
						TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
					mess = strList[3];

                    if (strList.Length > 4)
                    { account.isGM = byte.Parse(strList[4]); }

                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

					if (NetManager.GetInstance().Connected)
                    {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);

						TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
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
                // Server_WeiHu is a named constant, unlike the literal codes above, but it is
                // handled the same way: a tip, then EndLoading.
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
	/// Posts userId and session as identity fields. Otherwise it is identical to the first
	/// coroutine, status handling included.
	/// </summary>
	public IEnumerator LoginMi(string userId, string session,int logicid)
    {
        LoadingControl.GetInstance().StartLoading(1, false);
        WWWForm loginForm = new WWWForm();
		loginForm.AddField("userId", userId);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
		loginForm.AddField("logicid", logicid);
		loginForm.AddField("session", session);
		account.name = name;
		
		Debug.Log("customChannel : " + Channel);
		// The request goes to this channel's interface path on Config.LoginServerURL.
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceMi, loginForm);
		Debug.Log(loginWWW.url);
		yield return loginWWW;
		Debug.Log("Login : " + loginWWW.text);

        if (loginWWW.error != null && !(loginWWW.error.Equals(string.Empty)))
        {
            //无法连接到服务器

            LoadingControl.GetInstance().EndLoading(1);

			TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
			// The logicid is saved before the status switch, so a later launch reads this value
			// even after a rejected login.
			PlayerPrefs.SetInt("logicid", logicid);
			PlayerPrefs.Save();
			string status = string.Empty;
			string logic = string.Empty;
			string[] strList = loginWWW.text.Split(',');
			status = strList[0];
			
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
					mess = strList[3];

					if (strList.Length>4)
                    { account.isGM = byte.Parse(strList[4]); }
					
                    Debug.Log("Regist_Succeed_New_User");
                    uri = new System.Uri(logic);
                    // ConnectServer receives the host and port parsed from this reply's third
                    // field, with the same argument 200 as every other success branch.
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

					if (NetManager.GetInstance().Connected)
                    {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);
						TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
                case Login_Succeed_Exist_Actor:
                    udid = uint.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
					mess = strList[3];

                    if (strList.Length > 4)
                    { account.isGM = byte.Parse(strList[4]); }

                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new System.Uri(logic);
                    yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));

					// The Connected flag is read only after the yield, so a connection opened and
					// dropped during ConnectServer counts as a failure here.
					if (NetManager.GetInstance().Connected)
                    {
						PlayerAction.GetInstance().InitPlayer(udid, mess);
                    }
                    else
                    {
                        Debug.Log("Create connection failed.");
                        LoadingControl.GetInstance().EndLoading(1);

						TipManager.GetInstance().ShowTip(20054);
                        NetManager.GetInstance().CloseNet();
                    }
                    break;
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
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break; 
                // Nothing follows the switch, so after any branch the coroutine simply ends and
                // hands no result back to its caller.
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }
        }
    }
}
