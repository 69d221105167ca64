/*
 * Logs a player in through an external account service by posting a token or user name, the client
 * version, the chosen server id and the channel to the login server, then reading its
 * comma-separated reply. Each coroutine raises loading indicator 1, waits for the request, stores
 * the server id in PlayerPrefs and switches on the first reply field. On the two success statuses
 * it fills udid, account.id, account.isGM and mess, connects to the logic server the reply names,
 * and calls PlayerAction.InitPlayer once NetManager reports a connection. Every other outcome ends
 * loading indicator 1, usually with a tip. The coroutines share the partial class's fields
 * (account, udid, mess, uri, Channel) and must be started with StartCoroutine because they yield.
 */
using UnityEngine;
using System.Collections;
using GameClientNet;
using System;
using System.Collections.Generic;

public partial class AccountControl : MonoBehaviour {

    /// <summary>
    /// Posts the token in userId to the FB login interface and handles the reply; on a new-user
    /// registration it also reads two optional extra fields into isBdingDraviTraFB and
    /// muguafbtoken, which the existing-actor branch leaves untouched.
    /// </summary>
    public IEnumerator LoginDraviTraFaceBook(string userId, int logicid)
    {
        // Raises loading indicator 1; every branch below except a connected success calls
        // EndLoading(1) with the same id, so the pair must stay matched.
        LoadingControl.GetInstance().StartLoading(1);

        // The three version fields come from ResManager's client version, fetched once per field,
        // so the server can reject a mismatched client with status "7".
        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        // Channel is cast to short before ToString, so the server gets its numeric value as text,
        // e.g. a value of 3 is sent as "3" rather than as a name.
        loginForm.AddField("customChannel", ((short)Channel).ToString());

        // Copies this component's Unity object name into the shared account record before any
        // reply is read.
        account.name = this.name;
        Debug.Log("customChannel : " + Channel);


       // Supplying a WWWForm makes WWW send a POST; the URL is the login server base joined to the
       // FB interface path with no separator added here.
       WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);

        Debug.Log(loginWWW.url);
        
      
         // Suspends the coroutine until the request finishes, whether it succeeded or failed.
         yield return loginWWW;

         // A network-level failure is treated as an error only when error is non-null and
         // non-empty; the reply body is not read in that case.
         if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
         {
             LoadingControl.GetInstance().EndLoading(1);
             TipManager.GetInstance().ShowTip(20054);
         }
         else
         {
             //缓存登陆区服信息
             PlayerPrefs.SetInt("logicid", logicid);
             // The server id is saved before the status is checked, so it persists even when the
             // login is then rejected.
             PlayerPrefs.Save();


             string[] strList = loginWWW.text.Split(',');
             string status = string.Empty;
             string logic = string.Empty;
             status = strList[0];
             // Status values are compared as strings against the class's constants and the
             // literals "6", "7" and "9"; unknown statuses fall to default.
             switch (status)
             {
                 case Regist_Succeed_New_User:
                     // UInt32.Parse throws on a non-numeric or out-of-range id, and a reply with
                     // fewer than four fields throws on indexing; either ends the coroutine with
                     // loading indicator 1 still raised.
                     udid = UInt32.Parse(strList[1]);
                     account.id = udid;
                     logic = "http://" + strList[2];
                     mess = strList[3];

                     // The GM flag is optional; when present it must parse as a byte (0 to 255) or
                     // Byte.Parse throws.
                     if (strList.Length > 4)
                     {
                         //gm 标识
                         account.isGM = Byte.Parse(strList[4]);
                     }

                     // Field 5 is not read; the binding flag needs at least seven fields, and
                     // exactly "0" means false while any other text, including an empty field,
                     // means true.
                     if (strList.Length > 6)
                     {
                         if (strList[6].Equals("0"))
                         {
                             //未绑定
                             isBdingDraviTraFB = false;
                 
                         }
                         else
                         {
                             //已绑定
                             isBdingDraviTraFB = true;
                         }

                         // The token needs an eighth field that is non-empty; otherwise
                         // muguafbtoken keeps whatever value it already held.
                         if (strList.Length > 7 && !string.IsNullOrEmpty(strList[7]))
                         {
                             muguafbtoken = strList[7];

                         }
                         else
                         {
                             Debug.Log("DraviTraFBtoken is null ");
                         }

                     }
                    

                     Debug.Log("Regist_Succeed_New_User");
                     // uri is a shared field, so it holds the last logic server address after this
                     // branch runs.
                     uri = new Uri(logic);
                     // Yielding on the nested coroutine makes this method wait until ConnectServer
                     // finishes before checking the connection state.
                     yield return StartCoroutine(ConnectServer(uri.Host, (ushort)uri.Port, 200));
                     // The connection outcome is read from NetManager rather than from
                     // ConnectServer's result.
                     if (NetManager.GetInstance().Connected)
                     {
                         // On success loading indicator 1 is left raised here, so ending it falls
                         // to code past InitPlayer.
                         PlayerAction.GetInstance().InitPlayer(udid, mess);
                     }
                     else
                     {
                         // On a failed connection the loading indicator is lowered, the same tip
                         // as a network error is shown and the network is closed.
                         Debug.Log("Create connection failed.");
                         LoadingControl.GetInstance().EndLoading(1);
                         TipManager.GetInstance().ShowTip(20054);
                         NetManager.GetInstance().CloseNet();
                     }


                     break;
                 // Same parsing and connection steps as the registration branch, without reading
                 // the optional binding fields.
                 case Login_Succeed_Exist_Actor:
                     udid = UInt32.Parse(strList[1]);
                     account.id = udid;
                     logic = "http://" + strList[2];
                     mess = strList[3];
                     if (strList.Length > 4)
                     {
               
                         account.isGM = Byte.Parse(strList[4]);
                    
                     }

                     Debug.Log("Login_Succeed_Exist_Actor");
                     uri = new Uri(logic);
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
                     // Unknown accounts and wrong passwords show the same tip id, 21.
                     Debug.Log("Account_Not_Exist");

                     TipManager.GetInstance().ShowTip(21);
                     LoadingControl.GetInstance().EndLoading(1);

                     break;

                 //  增加岛帐号被冻结 封停的逻辑处理
                 case Account_Locked:
                     // A locked account gets its own tip and goes no further.
                     Debug.Log("Account_Locked");
                     TipManager.GetInstance().ShowTip(20078);
                     LoadingControl.GetInstance().EndLoading(1);
                     break;


                 case Password_Not_Correct:
                     Debug.Log("Password_Not_Correct");
                     TipManager.GetInstance().ShowTip(21);
                     LoadingControl.GetInstance().EndLoading(1);

                     break;
                 //  登录排队
                 case "6":
                     // The server's queue status only shows a tip; no retry is scheduled here.
                     TipManager.GetInstance().ShowTip(20074);
                     LoadingControl.GetInstance().EndLoading(1);
                     break;
                 //  版本号验证
                 case "7":
                     //服务器版本低于 游戏版本
                     TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                     // The version error uses a dedicated tip call with text from
                     // Config.ConfigString at index 2537.
                     LoadingControl.GetInstance().EndLoading(1);
                     break;
                 //  增加渠道验证错误 
                 case "9":
                     //渠道验证 失败
                     TipManager.GetInstance().ShowTip(20082);
                     // A failed channel check shows tip 20082 and stops.
                     LoadingControl.GetInstance().EndLoading(1);

                     break;

                 //服务器维护中
                 case Server_WeiHu:
                     // Maintenance status shows tip 50020 and ends loading.
                     TipManager.GetInstance().ShowTip(50020);
                     LoadingControl.GetInstance().EndLoading(1);
                     break;


                 // Any unrecognised status, including an empty reply, ends loading silently with
                 // no tip.
                 default:
                     LoadingControl.GetInstance().EndLoading(1);
                     break;
             }




         }

        }


//马瓜账户登陆
public IEnumerator LoginMGFaceBook(string userId, int logicid)
    {
        // Same request and reply handling as LoginDraviTraFaceBook, posted to the same FB
        // interface, but with no binding fields read and, in the America area, the DraviTra login
        // type cached after each success status.
        LoadingControl.GetInstance().StartLoading(1);

        WWWForm loginForm = new WWWForm();
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());

        account.name = this.name;
        Debug.Log("customChannel : " + Channel);


        // Uses Config.LoginInterfaceFB, the same endpoint as the other FB logins.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);

        Debug.Log(loginWWW.url);
 
        yield return loginWWW;
        
        // Logged after the yield, so the request has finished by the time the URL is printed.
        Debug.Log("loginwww + ******>>>" + loginWWW.url);

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            //缓存登陆区服信息
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();


            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
           
            // The raw status string is logged before the switch so an unmatched value can be seen
            // in the log.
            Debug.Log(" DraviTra  Status :" + status);
         
             switch (status)
             {
                 // Parsing of fields 1 to 4 matches the other success branches; a reply with fewer
                 // than four fields throws here.
                 case Regist_Succeed_New_User:
                     udid = UInt32.Parse(strList[1]);
                     account.id = udid;
                     logic = "http://" + strList[2];
                     mess = strList[3];

                     if (strList.Length > 4)
                     {
                         //gm 标识
                         account.isGM = Byte.Parse(strList[4]);
                        
                     }


                  
                     Debug.Log("Regist_Succeed_New_User");
                     uri = new Uri(logic);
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

                     //缓存FB登陆信息
                     if (GetInstance().GetAreaType() == AreaType.America)
                     {
                         // Runs after the connection attempt whichever way it went; the login type
                         // comes from DraviTraCallbackController's static field, and no
                         // PlayerPrefs.Save follows in this method.
                         PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                     }

                     break;
                 case Login_Succeed_Exist_Actor:
                     udid = UInt32.Parse(strList[1]);
                     account.id = udid;
                     logic = "http://" + strList[2];
                     mess = strList[3];
                     if (strList.Length > 4)
                     {
                         //gm 标识
                         account.isGM = Byte.Parse(strList[4]);
                        
                     }

                     Debug.Log("Login_Succeed_Exist_Actor");
                     uri = new Uri(logic);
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


                     //缓存FB登陆信息
                     if (GetInstance().GetAreaType() == AreaType.America)
                     {
                         // Same America-only caching as the registration branch.
                         PlayerPrefs.SetInt("DraviTraLoginType", (int)DraviTraCallbackController.loginType);
                     }


                     break;
                 case Account_Not_Exist:
                     Debug.Log("Account_Not_Exist");

                     TipManager.GetInstance().ShowTip(21);
                     LoadingControl.GetInstance().EndLoading(1);

                     break;

                 //  增加岛帐号被冻结 封停的逻辑处理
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
                 //  登录排队
                 case "6":
                     TipManager.GetInstance().ShowTip(20074);
                     LoadingControl.GetInstance().EndLoading(1);
                     break;
                 //  版本号验证
                 case "7":
                     //服务器版本低于 游戏版本
                     TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                     LoadingControl.GetInstance().EndLoading(1);
                     break;
                 //  增加渠道验证错误 
                 case "9":
                     //渠道验证 失败
                     TipManager.GetInstance().ShowTip(20082);
                     LoadingControl.GetInstance().EndLoading(1);

                     break;

                 //服务器维护中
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
/// Facebook login that also sends the device id and platform, passes the whole reply to
/// GetBangdingInfo, caches the last login channel in the Russian and Europe areas, and records
/// analytics points for start, network error, rejection, channel-check failure, maintenance and
/// success.
/// </summary>
public IEnumerator LoginFaceBook(string userId, int logicid)
{
    // Analytics points are started as separate coroutines on GameManager and not awaited, so they
    // run alongside the login.
    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(153, "FACEBOOK_LOGIN_START"));
    LoadingControl.GetInstance().StartLoading(1);

    WWWForm loginForm = new WWWForm();
    loginForm.AddField("accessToken", userId);
    loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
    loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
    loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
    loginForm.AddField("logicid", logicid);
    loginForm.AddField("customChannel", ((short)Channel).ToString());
    // These two fields are sent only by the Facebook and VK variants in this file.
    loginForm.AddField("idfa", GameManager.GetDeviceID());
	loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
	account.name = this.name;
	Debug.Log("customChannel : " + Channel);


	WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFB, loginForm);

	Debug.Log(loginWWW.url);
 
	yield return loginWWW;

	 if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
	 {
		 LoadingControl.GetInstance().EndLoading(1);
		 TipManager.GetInstance().ShowTip(20054);
         // Network failures record point 154; rejections by status record 155 instead.
         GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(154,"FACEBOOK_LOGIN_ERROR"));
	 }
	 else
	 {
		 //缓存登陆区服信息
		 PlayerPrefs.SetInt("logicid", logicid);
		 PlayerPrefs.Save();


		 string[] strList = loginWWW.text.Split(',');
		 string status = string.Empty;
		 string logic = string.Empty;
		 status = strList[0];
         
         Debug.Log(" DraviTra  Status :" + status);
         
		 switch (status)
		 {
			 case Regist_Succeed_New_User:
				 udid = UInt32.Parse(strList[1]);
				 account.id = udid;
				 logic = "http://" + strList[2];
				 mess = strList[3];

				 if (strList.Length > 4)
				 {
					 //gm 标识
					 account.isGM = Byte.Parse(strList[4]);

				 }


				 // Receives the full split reply, including any fields past the fourth.
				 GetBangdingInfo(strList);


				 Debug.Log("Regist_Succeed_New_User");
				 uri = new Uri(logic);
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

				 // Stores the numeric Channel as the last login type only for the Russian and
				 // Europe areas, after the connection attempt whether or not it connected.
				 if (GetInstance().GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe)
				 {
					 PlayerPrefs.SetInt("LastLoginType", (int)Channel);
				 }

			        // Point 158 is sent after the connection attempt in both success branches,
			        // independent of whether NetManager connected.
			        GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(158, "FACEBOOK_LOGIN_SUCCESS"));

				 break;
			 case Login_Succeed_Exist_Actor:
				 udid = UInt32.Parse(strList[1]);
				 account.id = udid;
				 logic = "http://" + strList[2];
				 mess = strList[3];


				 // Only for the Russian and Europe areas, and before the GM flag is read, so it
				 // runs even if the later parse throws; it receives the account id just parsed and
				 // the Facebook user id.
				 if (GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe)
				 {
					 UniCloud.trackRegistration(account.id.ToString(), FaceBookSdk.GetUserId(), 0,0);
				 }


				 if (strList.Length > 4)
				 {
					 //gm 标识
					 account.isGM = Byte.Parse(strList[4]);
				 }

				 GetBangdingInfo(strList);


                 Debug.Log("Login_Succeed_Exist_Actor");
				 uri = new Uri(logic);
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

				 if (GetInstance().GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe)
				 {
					 PlayerPrefs.SetInt("LastLoginType", (int)Channel);
				 }

			       GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(158, "FACEBOOK_LOGIN_SUCCESS"));

				break;
            // Every rejection status from here on records point 155, except "9" and maintenance,
            // which record their own points.
            case Account_Not_Exist:
                Debug.Log("Account_Not_Exist");

                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);

                GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(155, "FACEBOOK_LOGIN_ERROR"));

                break;

            //  增加岛帐号被冻结 封停的逻辑处理
            case Account_Locked:
                Debug.Log("Account_Locked");
                TipManager.GetInstance().ShowTip(20078);
                LoadingControl.GetInstance().EndLoading(1);
                GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(155, "FACEBOOK_LOGIN_ERROR"));
                break;


            case Password_Not_Correct:
                Debug.Log("Password_Not_Correct");
                TipManager.GetInstance().ShowTip(21);
                LoadingControl.GetInstance().EndLoading(1);
                GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(155, "FACEBOOK_LOGIN_ERROR"));
                break;
            //  登录排队
            case "6":
                TipManager.GetInstance().ShowTip(20074);
                LoadingControl.GetInstance().EndLoading(1);
                GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(155, "FACEBOOK_LOGIN_ERROR"));
                break;
            //  版本号验证
            case "7":
                //服务器版本低于 游戏版本
                TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                LoadingControl.GetInstance().EndLoading(1);
                GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(155, "FACEBOOK_LOGIN_ERROR"));
                break;
            //  增加渠道验证错误 
            case "9":
                //渠道验证 失败
                TipManager.GetInstance().ShowTip(20082);
                LoadingControl.GetInstance().EndLoading(1);

                // After a failed channel check the Facebook SDK session is logged out before point
                // 156 is sent.
                FaceBookSdk.LoginOut();
			    GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(156, "FACEBOOK_LOGIN_CHECK_ERROR"));
                break;

            //服务器维护中
            case Server_WeiHu:
                TipManager.GetInstance().ShowTip(50020);
                LoadingControl.GetInstance().EndLoading(1);
                // Maintenance records point 157.
                GameManager.GetInstance().StartCoroutine(GetInstance().ApplySendSystemPoint(157, "FACEBOOK_LOGIN_WEIHU"));
                break;

                
            // Unknown statuses end loading without a tip or an analytics point.
            default:
                LoadingControl.GetInstance().EndLoading(1);
                break;
		 }




        }



    }


	/// <summary>
	/// Logs in with a user name rather than an access token, posts to the FenviTo interface and
	/// otherwise follows the shared reply handling, with GetBangdingInfo called on both success
	/// statuses.
	/// </summary>
	public IEnumerator LoginFenviTo(string userId, int logicid)
	{
		LoadingControl.GetInstance().StartLoading(1);

		WWWForm loginForm = new WWWForm();
		// The credential is sent under "username", unlike the token-based variants.
		loginForm.AddField("username", userId);
		loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
		loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
		loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
		loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
		account.name = this.name;
		Debug.Log("customChannel : " + Channel);


		// Uses Config.LoginInterfaceFenviTo as the endpoint.
		WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceFenviTo, loginForm);

		Debug.Log(loginWWW.url);
 
		yield return loginWWW;

		 if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
		 {
			 LoadingControl.GetInstance().EndLoading(1);
			 TipManager.GetInstance().ShowTip(20054);
		 }
		 else
		 {
			 //缓存登陆区服信息
			 PlayerPrefs.SetInt("logicid", logicid);
			 PlayerPrefs.Save();
			 // Set as soon as any reply arrives without a network error, before the status is
			 // checked, so it is true even when the login is then rejected.
			 IsLoginSdk = true;

			 string[] strList = loginWWW.text.Split(',');
			 string status = string.Empty;
			 string logic = string.Empty;
			 status = strList[0];
			 switch (status)
			 {
				 case Regist_Succeed_New_User:
					 udid = UInt32.Parse(strList[1]);
					 account.id = udid;
					 logic = "http://" + strList[2];
					 mess = strList[3];

					 if (strList.Length > 4)
					 {
						 //gm 标识
						 account.isGM = Byte.Parse(strList[4]);
					 }


					 // Called before connecting, so any state it sets is in place whatever the
					 // connection outcome.
					 GetBangdingInfo(strList);

					 Debug.Log("Regist_Succeed_New_User");
					 uri = new Uri(logic);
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
					 udid = UInt32.Parse(strList[1]);
					 account.id = udid;
					 logic = "http://" + strList[2];
					 mess = strList[3];
					 if (strList.Length > 4)
					 {
						 account.isGM = Byte.Parse(strList[4]);
					 }


					 GetBangdingInfo(strList);

					 Debug.Log("Login_Succeed_Exist_Actor");
					 uri = new Uri(logic);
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

				 //  增加岛帐号被冻结 封停的逻辑处理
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
				 //  登录排队
				 case "6":
					 TipManager.GetInstance().ShowTip(20074);
					 LoadingControl.GetInstance().EndLoading(1);
					 break;
				 //  版本号验证
				 case "7":
					 //服务器版本低于 游戏版本
					 TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
					 LoadingControl.GetInstance().EndLoading(1);
					 break;
				 //  增加渠道验证错误 
				 case "9":
					 //渠道验证 失败
					 TipManager.GetInstance().ShowTip(20082);
					 LoadingControl.GetInstance().EndLoading(1);

					 break;

				 //服务器维护中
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
    /// VK login with the same form fields as LoginFaceBook, posted to the VK interface, caching the
    /// last login channel in the Russian and Europe areas and logging the VK SDK out on a failed
    /// channel check; it records no analytics points.
    /// </summary>
    public IEnumerator LoginVK(string userId, int logicid)
    {
        LoadingControl.GetInstance().StartLoading(1);

        WWWForm loginForm = new WWWForm();
        // The VK token is passed in userId and sent as "accessToken".
        loginForm.AddField("accessToken", userId);
        loginForm.AddField("v1", ResManager.GetInstance().GetClientVersion().version1);
        loginForm.AddField("v2", ResManager.GetInstance().GetClientVersion().version2);
        loginForm.AddField("v3", ResManager.GetInstance().GetClientVersion().version3);
        loginForm.AddField("logicid", logicid);
        loginForm.AddField("customChannel", ((short)Channel).ToString());
        // Device id and platform id are sent as text alongside the version and channel fields.
        loginForm.AddField("idfa", GameManager.GetDeviceID());
        loginForm.AddField("platform", GameManager.GetPlatformId().ToString());
        account.name = this.name;
        Debug.Log("customChannel : " + Channel);


        // Posts to Config.LoginInterfaceVK.
        WWW loginWWW = new WWW(Config.LoginServerURL + Config.LoginInterfaceVK, loginForm);

        Debug.Log(loginWWW.url);

        yield return loginWWW;

        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(1);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            //缓存登陆区服信息
            PlayerPrefs.SetInt("logicid", logicid);
            PlayerPrefs.Save();


            string[] strList = loginWWW.text.Split(',');
            string status = string.Empty;
            string logic = string.Empty;
            status = strList[0];
            switch (status)
            {
                case Regist_Succeed_New_User:
                    udid = UInt32.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];

                    if (strList.Length > 4)
                    {
                        //gm 标识
                        account.isGM = Byte.Parse(strList[4]);
                    }


                    // Receives the whole split reply, so optional fields past the fourth reach it
                    // unparsed.
                    GetBangdingInfo(strList);


                    Debug.Log("Regist_Succeed_New_User");
                    uri = new Uri(logic);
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

                    // Runs after the connection attempt whether or not it succeeded, and only in
                    // the Russian and Europe areas.
                    if (GetInstance().GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }


                    break;
                case Login_Succeed_Exist_Actor:
                    udid = UInt32.Parse(strList[1]);
                    account.id = udid;
                    logic = "http://" + strList[2];
                    mess = strList[3];
                    if (strList.Length > 4)
                    {
                        //gm 标识
                        account.isGM = Byte.Parse(strList[4]);
                    }


                    GetBangdingInfo(strList);




                    Debug.Log("Login_Succeed_Exist_Actor");
                    uri = new Uri(logic);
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



                    // Same last-login-type caching as the registration branch.
                    if (GetInstance().GetAreaType() == AreaType.Russian || GetInstance().GetAreaType() == AreaType.Europe)
                    {
                        PlayerPrefs.SetInt("LastLoginType", (int)Channel);
                    }

                    break;
                case Account_Not_Exist:
                    Debug.Log("Account_Not_Exist");

                    TipManager.GetInstance().ShowTip(21);
                    LoadingControl.GetInstance().EndLoading(1);

                    break;

                //  增加岛帐号被冻结 封停的逻辑处理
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
                //  登录排队
                case "6":
                    TipManager.GetInstance().ShowTip(20074);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                //  版本号验证
                case "7":
                    //服务器版本低于 游戏版本
                    TipManager.GetInstance().ShowVersionErrorTip(Config.ConfigString[2537]);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
                //  增加渠道验证错误 
                case "9":
                    //渠道验证 失败
                    TipManager.GetInstance().ShowTip(20082);
                    LoadingControl.GetInstance().EndLoading(1);
                    // Logs the VK SDK out after a failed channel check; no other status does this.
                    VkSdk.LoginOut();
                    break;

                //服务器维护中
                case Server_WeiHu:
                    TipManager.GetInstance().ShowTip(50020);
                    LoadingControl.GetInstance().EndLoading(1);
                    break;

                // Unrecognised statuses only lower loading indicator 1.
                default:
                    LoadingControl.GetInstance().EndLoading(1);
                    break;
            }




        }

    }


}
