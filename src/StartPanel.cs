/*
 * Runs the start screen: it chooses which login widgets to show for the current distribution
 * channel and area, starts channel SDK logins, and launches the server login coroutine once
 * credentials are present. Start sets the baseline visibility, and Init may add an area-specific
 * BaseLoginItem that takes over. SetLoadPro drives the progress bar until ShowLogin swaps the
 * loading view for the login view and calls Refresh. Refresh and StartGame read the same login
 * state (SDK config flags, tokens, and the PlayerPrefs keys "loginName" and "loginPassword" with
 * their indexed copies) to pick labels or a login call. Several button handlers overwrite the
 * static AccountControl.Channel, so later Refresh and StartGame calls follow the new channel.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;
using GameClientNet;
/// <summary>
/// 主界面面板
/// </summary>
public class StartPanel : BasePanel
{
    /// <summary>
    /// Main account-name label for the plain layouts. Refresh fills it with an SDK nickname, the
    /// saved PlayerPrefs name, or config string 998 or 1505, depending on channel and login state.
    /// </summary>
    public UILabel accountLabel;
    public UILabel serverLabel;
    public UILabel serverStateLabel;

    /// <summary>
    /// Counterparts of the account and server labels for the DraviTra layouts. Refresh writes the
    /// server name here instead of into serverLabel when the channel is Android_DraviTra or
    /// Android_DraviTraFB.
    /// </summary>
    public UILabel MuGuaaccountlabel;
    public UILabel MuGuaserverLabel;
    public UILabel MuGuaserverStateLabel;
    /// <summary>
    /// Static, so it survives this panel instance. Within this class it is only written, set to
    /// true by OnDraviTraVisitorLogin, and it is never reset here.
    /// </summary>
    static public bool isokDraviTraVistor;
    /// <summary>
    /// Holds a fraction from 0 to 1, which SetLoadPro computes from a whole percent; loadProLabel
    /// shows the same value as text.
    /// </summary>
    public UIProgressBar loadPro;
    public UILabel loadProLabel;

    /// <summary>
    /// LoadObj (progress view) and LoginObj (login widgets) are shown in turn: Start hides both,
    /// SetLoadPro shows LoadObj, and ShowLogin hides LoadObj and shows LoginObj.
    /// </summary>
    public GameObject LoadObj;
    public GameObject LoginObj;

    public GameObject FirstGameObj;
    /// <summary>
    /// Container for the saved-account list. Refresh and SetDraviTraPlatform only fill the UserItem
    /// entries while this object is active.
    /// </summary>
    public GameObject usersObj;

    public GameObject checkAccountButton;

    /// <summary>
    /// One UserItem per saved-account slot, indexed like the "loginName0", "loginName1"… keys. When
    /// it has fewer entries than Config.SaveUserCount, each missing slot logs an error on every
    /// refresh.
    /// </summary>
    public List<UserItem> userItemList;

    /// <summary>
    /// Three alternative layouts. channelLoginObj shows a channel session that is already logged
    /// in, selfLoginObj shows the built-in account login, and channelLoginBtn asks for a channel
    /// login through OnChannelLogin.
    /// </summary>
    public GameObject channelLoginObj;
    public GameObject selfLoginObj;
    public GameObject channelLoginBtn;
    public UILabel labChannelServer;
    public UILabel labChannelServerState;


    public GameObject tencentLoginObj;

    public GameObject facebookLoginObj;
    public GameObject titleObj;

    public UIFullBackgroup fullBackGroup;
    //-----------------------DRAVITRA
    public GameObject DraviTraSelfObj;
    /// <summary>
    /// The current-account info and tip are shown only in the DraviTra self (Privalor) login state,
    /// which isFenvonexLogin tracks. The facebook and visitor paths hide them.
    /// </summary>
    public GameObject loginCurrentTip;
    public GameObject loginCurrentInfo;
    /// <summary>
    /// The DraviTra login-type chooser. Its visibility is toggled against DravitraStartGameBT, so
    /// one of the two is normally active: the chooser while no type is picked, the start button
    /// after.
    /// </summary>
    public GameObject DraviTraLoginObj;
    public GameObject DravitraSetButton;
    public GameObject DravitraStartGameBT;
    //--------------European version
    public GameObject LoginParent;
    /// <summary>
    /// Hidden for the Germany area in Start. Refresh calls MakePixelPerfect on it only when the
    /// reference is set.
    /// </summary>
    public UITexture titleSprite;

    /// <summary>
    /// Non-null only for the Europe, Russian, Formosa and Germany areas, where Init creates it.
    /// When it is set, Refresh delegates to it and returns early, Show hides the built-in widgets,
    /// and AutoLogin forwards to it.
    /// </summary>
    BaseLoginItem loginItem;
    /// <summary>
    /// Lets the first Show call skip ShowLogin, so the login widgets stay hidden while loading
    /// runs; every later Show call opens the login view directly.
    /// </summary>
    public bool isFrist = true;
    public GameObject languageObj;
    public UIGrid languageGrid;
    public GameObject LanguageGridObj;
    /// <summary>
    /// Created once per panel. ShowLogin initialises it with one LanguageItem under languageGrid,
    /// and ShowLanguageGridObj refills it from LanguagePool each time the grid opens.
    /// </summary>
    UIItemListPool languagePool = new UIItemListPool();

    /// <summary>
    /// Visible only for the China area on channels other than Android_DraviTra, Android_DraviTraFB
    /// and WP_Gfinder. Awake, Start and the end of Refresh all apply this rule, so it holds after
    /// each of those steps.
    /// </summary>
    public UILabel CheckLabel;
    /// <summary>
    /// True only after OnFenvonexSelfLogin; the facebook and visitor handlers set it back to false.
    /// SetDraviTraPlatform reads it to decide whether to show the current account and the
    /// saved-account list.
    /// </summary>
    private bool isFenvonexLogin = false;
    /// <summary>
    /// Applies the CheckLabel rule before the first frame, so the label never shows in the wrong
    /// state between activation and Start.
    /// </summary>
    void Awake()
    {
        if (AccountControl.GetInstance().GetAreaType() != AreaType.China || AccountControl.Channel == ChannelType.Android_DraviTra || AccountControl.Channel == ChannelType.Android_DraviTraFB||AccountControl.Channel==ChannelType.WP_Gfinder)
        {
            CheckLabel.gameObject.SetActive(false);
        }
        else
        {
            CheckLabel.gameObject.SetActive(true);
        }
    }
    void Start()
    {
        if (AccountControl.GetInstance().GetAreaType() != AreaType.China || AccountControl.Channel == ChannelType.Android_DraviTra || AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.WP_Gfinder)
        {
            CheckLabel.gameObject.SetActive(false);
        }
        else
        {
            CheckLabel.gameObject.SetActive(true);
        }
        // Both DraviTra roots start hidden; the branch below turns them on again only for DraviTra
        // channels or the America area.
        DraviTraSelfObj.SetActive(false);
        DraviTraLoginObj.SetActive(false);

        // The Android_LanGang channel gets its own background track; all other channels share
        // AudioConfig.BG_Frist.
        if (AccountControl.Channel != ChannelType.Android_LanGang)
        {
            MusicManager.instance.PlayMusic(AudioConfig.BG_Frist);
        }
        else
        {
            MusicManager.instance.PlayMusic(AudioConfig.BG_Korea_Main);
        }

        // DraviTra channels and the America area get the DraviTra layout, with the type chooser,
        // start button and set button visible and the current-account rows hidden. Every other
        // case prefills the account label from the saved name instead.
        if (AccountControl.Channel == ChannelType.Android_DraviTra || AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            selfLoginObj.SetActive(false);
            Debug.Log(selfLoginObj.activeSelf + "*****************************");
            DraviTraSelfObj.SetActive(true);
            DraviTraLoginObj.SetActive(true);
            loginCurrentInfo.SetActive(false);
            loginCurrentTip.SetActive(false);
            DravitraStartGameBT.SetActive(true);
            DravitraSetButton.SetActive(true);
        }
        else
        {
            // The fallback for a missing saved "loginName" is config string 1505 when that key
            // exists, otherwise an empty string. For example, on a first launch with key 1505
            // present, accountLabel shows that config text.
            if (Config.ConfigString.ContainsKey(1505))
            {
                if (AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.Android_DraviTra)
                {
                        MuGuaaccountlabel.text = PlayerPrefs.GetString("loginName", Config.ConfigString[1505]);

                }
                else
                {
                        accountLabel.text = PlayerPrefs.GetString("loginName", Config.ConfigString[1505]);
                }
            }
            else
            {
                if (AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.Android_DraviTra)
                {
                    MuGuaaccountlabel.text = PlayerPrefs.GetString("loginName", string.Empty);
                }
               else  accountLabel.text = PlayerPrefs.GetString("loginName", string.Empty);
            }
        }

        // Config string 1508 fills every server-name label until Refresh finds the entry for
        // currentServerId. The state labels stay hidden until then.
        serverLabel.text = Config.ConfigString[1508];
        MuGuaserverLabel.text = Config.ConfigString[1508];
        serverStateLabel.gameObject.SetActive(false);
        MuGuaserverStateLabel.gameObject.SetActive(false);
        labChannelServerState.gameObject.SetActive(false);

        // Resets the progress display to 0% and hides both the loading and the login views;
        // SetLoadPro and ShowLogin bring them back.
        loadProLabel.text = "[b]" + 0 + "%";
        loadPro.value = 0;
        NGUITools.SetActive(LoadObj, false);
        LoginObj.SetActive(false);

        languageObj.SetActive(false);

        // selfLoginObj ends Start hidden on every path, including the non-DraviTra one. ShowLogin
        // turns it back on for the channels that use self login.
        selfLoginObj.SetActive(false);
        labChannelServer.text = Config.ConfigString[1508];

        if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
        {
            titleSprite.enabled = false;
        }
    }

    /// <summary>
    /// This method has no yield, so it is not an iterator: its body runs as soon as it is called.
    /// It then returns base.Init()'s enumerator for the caller to run. Only the Europe/Russian,
    /// Formosa and Germany areas load a login item; each one has its own prefab under
    /// Config.ComponentItemPath.
    /// </summary>
    public override IEnumerator Init()
    {
        Debug.Log("+++++++++++" + AccountControl.GetInstance().GetAreaType());
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Europe || AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
        {
            // NGUITools.AddChild instantiates the prefab under LoginParent. HideAll then clears
            // the built-in login roots so only the added item's own UI remains.
            GameObject loginItemObj = ResManager.LoadExist(Config.ComponentItemPath + Config.Login_NewRussItem) as GameObject;
            loginItem = NGUITools.AddChild(LoginParent, loginItemObj).GetComponent<BaseLoginItem>();
            HideAll();
        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.Formosa)
        {
            GameObject loginItemObj = ResManager.LoadExist(Config.ComponentItemPath + Config.Login_TaiwanItem) as GameObject;
            loginItem = NGUITools.AddChild(LoginParent, loginItemObj).GetComponent<BaseLoginItem>();
            HideAll();
        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
        {
            GameObject loginItemObj = ResManager.LoadExist(Config.ComponentItemPath + Config.Login_EFunItem) as GameObject;
            loginItem = NGUITools.AddChild(LoginParent, loginItemObj).GetComponent<BaseLoginItem>();
            HideAll();
        }
      
        return base.Init();
    }
    /// <summary>
    /// This is an iterator, so nothing happens until the caller enumerates it. HidePlayerTitle runs
    /// on every show. ShowLogin runs only from the second show onward, because the first call just
    /// clears isFrist.
    /// </summary>
    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        if (!isFrist)
        {
            ShowLogin();
        }
        else
        {
            isFrist = false;

        }

        // Runs after ShowLogin, which may have enabled selfLoginObj or other built-in widgets;
        // with a login item present they are hidden again.
        if (loginItem != null)
        {
            HideAll();
        }
      
        yield break;
    }
    /// <summary>
    /// Starts the login flow for the current channel and returns without waiting for a result.
    /// StartGame later checks the SDK's logged-in flags and tokens before choosing a server login.
    /// Channels without an SDK branch open Config.LoginPanel instead.
    /// </summary>
    public void ToLogin()
    {
        if (AccountControl.Channel == ChannelType.Android_LJ)
        {
            LJSDK.Instance.Login("login");
        }
        else if (AccountControl.Channel == ChannelType.Android_UC)
        {
            UCGameSdk.login(false, string.Empty);
        }
        else if (AccountControl.Channel == ChannelType.Android_Mi)
        {
            MiGameSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_Oppo)
        {
            OppoGameSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF)
        {
            BDGameSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_Tencent)
        {
            TencentSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_360)
        {
            P360GameSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_Vivo)
        {
            VivoGameSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_Mzw)
        {
            MzwSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_M4399)
        {
            M4399GameSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_Kugou)
        {
            KugouSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_AiPai)
        {
            AiPaiGameSDK.login();
        }

        else if (AccountControl.Channel == ChannelType.Android_Huawei)
        {
            HuaweiSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_AnZhi)
        {
            AnZhiGameSDK.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_KuaiYong)
        {
            KuaiYongGameSDK.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_YouLong)
        {
            YouLongGameSDK.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_DraviTraFB && isokDraviTraFB)
        {
            FaceBookSdk.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_FenviTo)
        {
            FenviToSDK.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_PYW)
        {
            PengYouWanGameSDK.login();
        }
        else if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            LanGangSDK.GetInstance().Login();
        }
        else if (AccountControl.Channel == ChannelType.Android_EFun)
        {
            EFunGameSdk.EfunLogin();
        }
        else if (AccountControl.Channel == ChannelType.Android_YunOS)
        {
            // Android_YunOS opens the same LoginPanel as the final fallback, so the built-in
            // account screen handles it.
            PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false, false);
        }
        else
        {
            PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false, false);
        }
    }

  

    public void ToServer()
    {
        PanelManager.GetInstance().ShowPanel(Config.ServersPanel, true, false);
    }
    /// <summary>
    /// Finishes only after AccountControl.GetServerStatus completes, so a caller that yields on it
    /// has the server status refreshed. Because it uses this panel's StartCoroutine, it stops if
    /// the panel's GameObject is deactivated.
    /// </summary>
    public IEnumerator InitServerList()
    {
        yield return StartCoroutine(AccountControl.GetInstance().GetServerStatus());
    }
	/// <summary>
	/// Picks one login coroutine for the current channel, always passing AccountControl's
	/// currentServerId. Most SDK branches need a logged-in flag plus a non-empty id or token, and
	/// otherwise call ToLogin. Coroutines started on GameManager do not depend on this panel
	/// staying active; those started with this panel's own StartCoroutine stop if the panel is
	/// deactivated or destroyed.
	/// </summary>
	public void StartGame()
	{
		if (AccountControl.Channel == ChannelType.Android_LJ)
		{
			LJSDKAcount account = LJSDK.Instance.LJAcount;
			if (account != null && account.uid != string.Empty)
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginLJ(account.productcode, account.token, account.channelid, account.channellabel, account.uid, AccountControl.instance.currentServerId,account.channeluid));
			}
			else
			{
				ToLogin();
			}
		}
        else if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            MilaNorAccount account = BravoVel.GetInstance().milaNorAccount;
            if (account != null && !string.IsNullOrEmpty(account.accountName))
            {
                // A facebook-platform account logs in by account name alone; any other platform
                // sends the stored name and password.
                if (account.platformID == MilaNorPlatformID.FB)
                {
                    StartCoroutine(AccountControl.GetInstance().LoginFaceBookSJ(account.accountName, AccountControl.GetInstance().currentServerId));
                }
                else
                {
                    StartCoroutine(AccountControl.GetInstance().LoginSJ(account.accountName, account.password, AccountControl.GetInstance().currentServerId,true));
                }
            }
            else
            {
                ToLogin();
            }
         
        }
        else if (AccountControl.Channel == ChannelType.Android_UC)
		{
			// This branch has no else: when the session check fails, StartGame returns without
			// calling ToLogin. The Android_Tencent and Android_Kugou branches behave the same way,
			// and the user reaches the channel login through the layout buttons instead.
			if ( UCConfig.logined  && ! string.IsNullOrEmpty(UCGameSdk.getSid()))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginUC(UCGameSdk.getSid(), AccountControl.instance.currentServerId));
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Mi)
		{
			if ( MiConfig.logined && ! string.IsNullOrEmpty(MiGameSdk.getSid()))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginMi(MiGameSdk.getSid(), MiGameSdk.getSessionId(), AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Oppo)
		{
			if ( OppoConfig.logined && ! string.IsNullOrEmpty(OppoGameSdk.ssoid))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginOppo(OppoGameSdk.ssoid, OppoGameSdk.token, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF)
		{
			// The guard checks the session id, but the login call receives the access token
			// instead.
			if (BDConfig.logined && ! string.IsNullOrEmpty(BDGameSdk.getSid()))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginBD(BDGameSdk.getAccessToken(), AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Tencent)
		{
			if (TencentConfig.logined && ! string.IsNullOrEmpty(TencentConfig.openId))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginTencent(TencentConfig.openId, AccountControl.instance.currentServerId));
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_360)
		{
			if ( P360Config.logined && ! string.IsNullOrEmpty(P360GameSdk.getAccessToken()))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().Login360(P360GameSdk.getAccessToken(), AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Vivo)
		{
			if (VivoConfig.logined
				&& ! string.IsNullOrEmpty(VivoConfig.openid)
				&& ! string.IsNullOrEmpty(VivoConfig.authtoken))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginVivo(VivoConfig.openid, VivoConfig.authtoken, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Mzw)
		{
			if (MzwConfig.logined && ! string.IsNullOrEmpty(MzwConfig.token))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginMzw(MzwConfig.token, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_AiPai)
		{
			if (AiPaiConfig.logined && ! string.IsNullOrEmpty(AiPaiConfig.token))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginAiPai(AiPaiConfig.token, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_AnZhi)
		{
			if (AnZhiConfig.logined && ! string.IsNullOrEmpty(AnZhiConfig.cptoken))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginAnZhi(AnZhiConfig.cptoken, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_KuaiYong)
		{
			if (KuaiYongConfig.logined && ! string.IsNullOrEmpty(KuaiYongConfig.token))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginKuaiYong(KuaiYongConfig.token, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_YouLong)
		{
			if (YouLongConfig.logined && ! string.IsNullOrEmpty(YouLongConfig.token))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginYouLong(YouLongConfig.token, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_M4399)
		{
			if (M4399Config.logined
				&& ! string.IsNullOrEmpty(M4399Config.uid)
				&& ! string.IsNullOrEmpty(M4399Config.state))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginM4399(M4399Config.uid, M4399Config.state, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Kugou)
		{
			if (KugouConfig.logined && ! string.IsNullOrEmpty(KugouConfig.username) && ! string.IsNullOrEmpty(KugouConfig.token))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginKugou(KugouConfig.token, KugouConfig.username, AccountControl.instance.currentServerId));
			}
		}
		else if (AccountControl.Channel == ChannelType.Android_Huawei)
		{
			if (HuaweiConfig.logined && ! string.IsNullOrEmpty(HuaweiConfig.token))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginHuawei(HuaweiConfig.token, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}else if(AccountControl.Channel==ChannelType.Android_DraviTraFB)
		{
            // For this channel the logged-in flag comes from DraviTraConfig, while the credential
            // is the facebook access token.
            if (DraviTraConfig.logined && !string.IsNullOrEmpty(FaceBookSdk.getAccessToken()))
            {
                GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginMGFaceBook(FaceBookSdk.getAccessToken(), AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
			
		}else if(AccountControl.Channel==ChannelType.Android_VK)
		{
			if (AccountControl.GetInstance().IsLoginSdk && !string.IsNullOrEmpty(VkSdk.getAccessToken()))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginVK(VkSdk.getAccessToken(), AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
		}else if(AccountControl.Channel==ChannelType.Android_Fenvevia)
		{
			if (AccountControl.GetInstance().IsLoginSdk && !string.IsNullOrEmpty(FenveviaSdk.getAccessToken()))
			{
			}
			else
			{
				ToLogin();
			}
		}
		else if(AccountControl.Channel==ChannelType.Android_FenviTo)
		{
			if (FenviToSDK.logined&& ! string.IsNullOrEmpty(FenviToSDK.userid))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginFenviTo(FenviToSDK.userid, AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
			
		}else if(AccountControl.Channel==ChannelType.Android_PYW)
		{
			if (PengYouWanConfig.logined&& ! string.IsNullOrEmpty(PengYouWanConfig.token))
			{
				GameManager.GetInstance().StartCoroutine(
					AccountControl.GetInstance().LoginPYW(PengYouWanConfig.token, PengYouWanConfig.userid,AccountControl.instance.currentServerId));
			}
			else
			{
				ToLogin();
			}
			
		}else if(AccountControl.Channel==ChannelType.Android_LanGang)
		{
			// Either a token or a UID is enough to try the login, unlike the other branches that
			// need both. The call also sends the device MAC address and the channel code.
			if (!string.IsNullOrEmpty(LanGangSDK.GetInstance().GetToken())|| !string.IsNullOrEmpty(LanGangSDK.GetInstance().GetUID()))
			{
                GameManager.GetInstance().StartCoroutine(
                    AccountControl.GetInstance().LoginLanGang(LanGangSDK.GetInstance().GetUID(), LanGangSDK.GetInstance().GetToken(), AccountControl.instance.currentServerId, GameManager.GetMacAddress(), LanGangSDK.GetInstance().GetChannelCode(),true));
			}
			else
			{
				ToLogin();
			}
			
		}
		else if (AccountControl.GetInstance().GetAreaType() == AreaType.America || AccountControl.Channel == ChannelType.Android_DraviTra)
		{
		    string loginName = PlayerPrefs.GetString("loginName");
			string loginPassword = PlayerPrefs.GetString("loginPassword");
			if (loginName == null || loginName.Equals(string.Empty))
			{
				string deviceid = DraviTraGameSDK.getDeviceid();
				GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GuestRegist(deviceid, deviceid));
			}
			else
			{
				StartCoroutine(AccountControl.GetInstance().visitorLogin(loginName, loginPassword, AccountControl.GetInstance().currentServerId,true));
			}
			
			
		}
		else if (AccountControl.Channel == ChannelType.Android_YunOS)
		{
			string loginName = PlayerPrefs.GetString("loginName", string.Empty);
			string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
			if (loginName == null || loginName.Equals(string.Empty))
			{
				ToLogin();
			}
			else
			{
				StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPassword, AccountControl.GetInstance().currentServerId, loginLogicServer: true));
			}


		}
		else if (AccountControl.Channel == ChannelType.RiBen)
		{
			// No credential check is made: LoginRiBen gets only the server id and a true flag.
			StartCoroutine(AccountControl.GetInstance().LoginRiBen(AccountControl.GetInstance().currentServerId, true));
		}
        else
        {

            // The default account path: a saved "loginName" (even with an empty password) logs in
            // straight to the logic server, while an empty name opens the login screen through
            // ToLogin.
            string loginName = PlayerPrefs.GetString("loginName", string.Empty);
            string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
            if (loginName == null || loginName.Equals(string.Empty))
            {
                ToLogin();

            }
            else
            {

                StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPassword, AccountControl.GetInstance().currentServerId, loginLogicServer: true));
            }
        }
	}

    /// <summary>
    /// First syncs the server labels with the server list, then sets the account widgets for the
    /// current channel, then reapplies the CheckLabel rule and the America set-button rule. When
    /// loginItem is set, the method returns after delegating, so the final two rules are skipped.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        // Scans every entry, with no early break. For example, with currentServerId 3 and an entry
        // whose Logicid is 3, the labels show that entry's Logicname, and the state text comes
        // from ServerItem.GetServerState(Status2). With no match, earlier label text and
        // visibility stay as they were.
        for (int i = 0; i < AccountControl.GetInstance().serList.Count; ++i)
        {
            ServerInfo info = AccountControl.GetInstance().serList[i];
            if(AccountControl.GetInstance().currentServerId == info.Logicid)
            {
                labChannelServer.text = info.Logicname;

                if (AccountControl.Channel == ChannelType.Android_DraviTra || AccountControl.Channel == ChannelType.Android_DraviTraFB)
                {
                    MuGuaserverLabel.text = info.Logicname;
                    MuGuaserverStateLabel.gameObject.SetActive(true);
                    MuGuaserverStateLabel.text = ServerItem.GetServerState(info.Status2);
                }
                else
                {
                   
                    serverLabel.text = info.Logicname;
                    serverStateLabel.gameObject.SetActive(true);
                    serverStateLabel.text = ServerItem.GetServerState(info.Status2);
                }
                labChannelServerState.gameObject.SetActive(true);
                labChannelServerState.text = ServerItem.GetServerState(info.Status2);
            }
        }
        titleObj.SetActive(true);
        if (titleSprite)
        {
            titleSprite.MakePixelPerfect();
        }

        if (loginItem != null)
        {
            loginItem.Refresh();
            return;
        }
        else if (AccountControl.Channel == ChannelType.Android_LJ)
        {
            LJSDKAcount account = LJSDK.Instance.LJAcount;
            if (account != null && !string.IsNullOrEmpty(account.uid))
            {
                if (!string.IsNullOrEmpty(account.username))
                {
                    accountLabel.text = account.username;
                }
                else
                {
                    accountLabel.text = Config.ConfigString[998];
                }
            }
            NGUITools.SetActive(checkAccountButton, false);
        }
        else if (AccountControl.Channel == ChannelType.Android_UC)
        {
            // Before the UC SDK has initialised, the login view shows only the channel login
            // button; after that, the button and the logged-in layout swap based on the session
            // id.
            if (!UCConfig.inited)
            {
				
                LoginObj.SetActive(true);
                selfLoginObj.SetActive(false);
                channelLoginObj.SetActive(false);
                channelLoginBtn.SetActive(true);
            }
            else
            {
                if (UCConfig.logined && !string.IsNullOrEmpty(UCGameSdk.getSid()))
                {
                    channelLoginObj.SetActive(true);
                    channelLoginBtn.SetActive(false);
                }
                else
                {
                    channelLoginObj.SetActive(false);
                    channelLoginBtn.SetActive(true);
                }
            }
            NGUITools.SetActive(checkAccountButton, false);
        }
        else if (AccountControl.Channel == ChannelType.Android_Mi)
        {
            if (!string.IsNullOrEmpty(MiGameSdk.getNikename()))
            {
                accountLabel.text = MiGameSdk.getNikename();
            }
            NGUITools.SetActive(checkAccountButton, false);
        }
        else if (AccountControl.Channel == ChannelType.Android_Oppo)
        {
            if (OppoConfig.logined && !string.IsNullOrEmpty(OppoGameSdk.ssoid))
            {
                if (!string.IsNullOrEmpty(OppoGameSdk.getNikename()))
                {
                    
                    accountLabel.text =OppoGameSdk.getNikename();
                }
                else
                {
                    accountLabel.text = Config.ConfigString[998];
                }
            }
            NGUITools.SetActive(checkAccountButton, false);
        }
        else if (AccountControl.Channel == ChannelType.Android_Tencent)
        {
            // Clearing isNeedTencentLogin before switching means the platform chooser opens once
            // per request, not on every Refresh.
            if (!TencentConfig.logined && TencentConfig.isNeedTencentLogin == true)
            {
                TencentConfig.isNeedTencentLogin = false;
                SetTencentSwitchPlatform();
            }
           
        }
        else if (AccountControl.Channel == ChannelType.Android_360)
        {
            if (!string.IsNullOrEmpty(P360GameSdk.getAccessToken()))
            {
                if (!string.IsNullOrEmpty(P360GameSdk.getNikename()))
                {
                    accountLabel.text = P360GameSdk.getNikename();
                }
                else
                {
                    accountLabel.text = Config.ConfigString[998];
                }
            }
            NGUITools.SetActive(checkAccountButton, false);

        }
        else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF)
        {
            if (!string.IsNullOrEmpty(BDGameSdk.getAccessToken()))
            {
                accountLabel.text = Config.ConfigString[998];
            }
            NGUITools.SetActive(checkAccountButton, false);
        }
        else if (AccountControl.Channel == ChannelType.Android_Vivo)
        {
            if (!string.IsNullOrEmpty(VivoConfig.name))
            {
                accountLabel.text = VivoConfig.name;
            }
            NGUITools.SetActive(checkAccountButton, false);
        }
        else if (AccountControl.Channel == ChannelType.Android_Mzw)
        {
			if (!string.IsNullOrEmpty(MzwConfig.token))
			{
                accountLabel.text = Config.ConfigString[998];
			}
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_AiPai)
        {
            if (!string.IsNullOrEmpty(AiPaiConfig.token))
            {
                accountLabel.text = Config.ConfigString[998];
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_AnZhi)
        {
            if (!string.IsNullOrEmpty(AnZhiConfig.cptoken))
            {
                accountLabel.text = Config.ConfigString[998];
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_KuaiYong)
        {
            if (!string.IsNullOrEmpty(KuaiYongConfig.token))
            {
                accountLabel.text = Config.ConfigString[998];
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_YouLong)
        {
            if (!string.IsNullOrEmpty(YouLongConfig.token))
            {
                accountLabel.text = Config.ConfigString[998];
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        

        else if (AccountControl.Channel == ChannelType.Android_M4399)
        {
            if (!string.IsNullOrEmpty(M4399Config.uid) && !string.IsNullOrEmpty(M4399Config.state))
            {
                accountLabel.text = Config.ConfigString[998];
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Kugou)
        {
            if (!string.IsNullOrEmpty(KugouConfig.username) && !string.IsNullOrEmpty(KugouConfig.token))
            {
                accountLabel.text = Config.ConfigString[998];
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_Huawei)
        {

            // Both the username and the token must be present to count as logged in; the channel
            // login button is shown exactly when that check fails.
            if (!string.IsNullOrEmpty(HuaweiConfig.username) && !string.IsNullOrEmpty(HuaweiConfig.token))
            {
                accountLabel.text = Config.ConfigString[998];
                channelLoginBtn.SetActive(false);
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
                channelLoginBtn.SetActive(true);
            }
        }
        
      
        else if (AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            // Until the DraviTraFB session reports a login, the type chooser is shown. After
            // login, the chooser gives way to the start button.
            if (!DraviTraConfig.logined)
            {
				
                SetFBDraviTraPlatform();
            }
            else
            {
                HideFBDraviTraPlatform();
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_DraviTra)
        {
            SetDraviTraPlatform();
        }
        else if (AccountControl.Channel == ChannelType.Android_FenviTo)
        {
            if (!string.IsNullOrEmpty(FenviToSDK.userid) && FenviToSDK.logined)
            {
                   
                if (!string.IsNullOrEmpty(FenviToSDK.username))
                {
                    accountLabel.text = FenviToSDK.username;
                }
                else
                {
                    accountLabel.text = Config.ConfigString[998];
                }
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_PYW)
        {
            if (!string.IsNullOrEmpty(PengYouWanConfig.userid) && !string.IsNullOrEmpty(PengYouWanConfig.token))
            {
                accountLabel.text =Config.ConfigString[998];
                channelLoginBtn.SetActive(false);
            }
            else
            {
                accountLabel.text = Config.ConfigString[1505];
                channelLoginBtn.SetActive(true);
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            // Mirrors the UC handling: before the SDK has initialised, only the channel login
            // button is shown. After that, either a token or a UID counts as logged in, as in
            // StartGame.
            if (!LanGangSDK.inited)
            {
                LoginObj.SetActive(true);
                selfLoginObj.SetActive(false);
                channelLoginObj.SetActive(false);
                channelLoginBtn.SetActive(true);
            }
            else
            {
                if (!string.IsNullOrEmpty(LanGangSDK.GetInstance().GetToken()) || !string.IsNullOrEmpty(LanGangSDK.GetInstance().GetUID()))
                {
                    channelLoginObj.SetActive(true);
                    channelLoginBtn.SetActive(false);
                }
                else
                {
                    channelLoginObj.SetActive(false);
                    channelLoginBtn.SetActive(true);
                }
            }
            NGUITools.SetActive(checkAccountButton, false);
        }
        else if (AccountControl.Channel == ChannelType.Android_RusPrivaLor)
        {
            // OnLoginSelf switches to this channel and calls Refresh, which lands here: the
            // facebook and channel layouts are hidden and the self login is shown with the saved
            // name.
            facebookLoginObj.SetActive(false);
            channelLoginObj.SetActive(false);
            selfLoginObj.SetActive(true);
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString("loginName")))
            {
                accountLabel.text = PlayerPrefs.GetString("loginName");
            }
        }
        else
        {
            // The default path fills the saved-account list from the keys "loginName0" up to
            // "loginName{SaveUserCount-1}" and their matching password keys.
            NGUITools.SetActive(checkAccountButton, true);
            channelLoginObj.SetActive(false);
            channelLoginBtn.SetActive(false);
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString("loginName")))
            {
                accountLabel.text = PlayerPrefs.GetString("loginName");
            }
            // count tallies empty slots that have a UserItem. The equality check below can only
            // pass when SaveUserCount is at least userItemList.Count and every listed slot is
            // empty. For example, with 3 slots and 3 items all empty, count reaches 3 and slot 0
            // is rewritten as empty strings.
            int count = 0;
            for (int i = 0; i < Config.SaveUserCount; ++i)
            {
                string user = PlayerPrefs.GetString("loginName" + i, string.Empty);
                string password = PlayerPrefs.GetString("loginPassword" + i, string.Empty);
                if (i < userItemList.Count)
                {
                    if (user == null || user == string.Empty)
                    {
                        userItemList[i].gameObject.SetActive(false);
                        count++;
                    }
                    else
                    {
                        // Empty slots are hidden even while usersObj is inactive. Filled slots are
                        // shown and refreshed only while it is active, which is why ShowUserList
                        // activates usersObj before calling Refresh.
                        if (usersObj.activeSelf)
                        {
                            userItemList[i].gameObject.SetActive(true);
                            userItemList[i].Refresh(i, user, password);
                        }
                    }
                }
                else
                {
                    Debug.LogError("You need create more 'UserItem' gameobject! MAX = " + Config.SaveUserCount);
                }

            }
            if (count == userItemList.Count)
            {
                PlayerPrefs.SetString("loginName" + 0, string.Empty);
                PlayerPrefs.SetString("loginPassword" + 0, string.Empty);
            }
        }
        if (AccountControl.GetInstance().GetAreaType() != AreaType.China || AccountControl.Channel == ChannelType.Android_DraviTra || AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.WP_Gfinder)
        {
            CheckLabel.gameObject.SetActive(false);
        }
        else
        {
            CheckLabel.gameObject.SetActive(true);
        }
        // In the America area the set button comes back whenever the type chooser is not active in
        // the hierarchy. The null check protects only DraviTraLoginObj; DravitraSetButton is
        // assumed to be assigned.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America&&DraviTraLoginObj!=null&&!DraviTraLoginObj.activeInHierarchy)
        {
            DravitraSetButton.SetActive(true);
        }
    }
    /// <summary>
    /// Replaces the logged-in channel layout with the platform chooser; HideTencentSwitchPlatform
    /// reverses exactly these two objects.
    /// </summary>
    public void SetTencentSwitchPlatform()
    {
        tencentLoginObj.SetActive(true);
        channelLoginObj.SetActive(false);
    }

    public void HideTencentSwitchPlatform()
    {
        tencentLoginObj.SetActive(false);
        channelLoginObj.SetActive(true);
    }

    public void SetFBPlatform()
    {
        facebookLoginObj.SetActive(true);
        channelLoginObj.SetActive(false);
        selfLoginObj.SetActive(false);
    }

    public void HideFBPlatform()
    {
        facebookLoginObj.SetActive(false);
        channelLoginObj.SetActive(true);
        selfLoginObj.SetActive(false);
    }

    /// <summary>
    /// Hides the built-in login roots (facebook, channel, self and both DraviTra roots). LoginObj,
    /// tencentLoginObj and the current-account rows keep their state.
    /// </summary>
    public void HideAll()
    {
        facebookLoginObj.SetActive(false);
        channelLoginObj.SetActive(false);
        selfLoginObj.SetActive(false);
        DraviTraSelfObj.SetActive(false);
        DraviTraLoginObj.SetActive(false);
    }

    /// <summary>
    /// Shows the self-login root and fills accountLabel with the saved name; the label is left
    /// alone when no name is saved.
    /// </summary>
    public void SetSelfLogin()
    {
        selfLoginObj.SetActive(true);
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("loginName")))
        {
            accountLabel.text = PlayerPrefs.GetString("loginName");
        }
    }

    /// <summary>
    /// Hides the type chooser and shows the start button. In the self-login state it also fills the
    /// DraviTra account label (saved name, or config string 1505) and the saved-account list using
    /// the same slot rules as Refresh. Otherwise it hides the current-account rows.
    /// </summary>
    public void SetDraviTraPlatform()
    {
       

        DraviTraLoginObj.SetActive(false);
       
       
        DravitraStartGameBT.SetActive(true);
        
        if ( isFenvonexLogin)
        {
            loginCurrentInfo.SetActive(true);
            loginCurrentTip.SetActive(true);
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString("loginName")))
            {
                
                MuGuaaccountlabel.text = PlayerPrefs.GetString("loginName");
            }
            else
            {
                MuGuaaccountlabel.text = Config.ConfigString[1505];
            }
            int count = 0;
            for (int i = 0; i < Config.SaveUserCount; ++i)
            {
                string user = PlayerPrefs.GetString("loginName" + i, string.Empty);
                string password = PlayerPrefs.GetString("loginPassword" + i, string.Empty);
                if (i < userItemList.Count)
                {
                    if (user == null || user == string.Empty)
                    {
                        userItemList[i].gameObject.SetActive(false);
                        count++;
                    }
                    else
                    {
                        if (usersObj.activeSelf)
                        {
                            userItemList[i].gameObject.SetActive(true);
                            userItemList[i].Refresh(i, user, password);
                        }
                    }
                }
                else
                {
                    Debug.LogError("You need create more 'UserItem' gameobject! MAX = " + Config.SaveUserCount);
                }

            }
            if (count == userItemList.Count)
            {
                PlayerPrefs.SetString("loginName" + 0, string.Empty);
                PlayerPrefs.SetString("loginPassword" + 0, string.Empty);
            }
        }
        else
        {
            loginCurrentInfo.SetActive(false);
            loginCurrentTip.SetActive(false);
        }
    }

    /// <summary>
    /// The not-yet-logged-in facebook state: the chooser is shown, and the start, set and
    /// current-account widgets are hidden, so no game start is offered before a type is picked.
    /// </summary>
    public void SetFBDraviTraPlatform()
    {


        DraviTraLoginObj.SetActive(true);
        
        channelLoginObj.SetActive(false);
        DravitraStartGameBT.SetActive(false);

        loginCurrentInfo.SetActive(false);
        loginCurrentTip.SetActive(false);
        DravitraSetButton.SetActive(false);
      

    }
    /// <summary>
    /// The logged-in facebook state: the reverse of SetFBDraviTraPlatform for the chooser and the
    /// start button, while the set button and the account rows stay hidden.
    /// </summary>
    public void HideFBDraviTraPlatform()
    {



        DraviTraLoginObj.SetActive(false);
     

        loginCurrentInfo.SetActive(false);
        loginCurrentTip.SetActive(false);
        DravitraSetButton.SetActive(false);
        DravitraStartGameBT.SetActive(true);
    }
    /// <summary>
    /// The channel is switched before the SDK call, so StartGame and Refresh handle the session
    /// under ChannelType.Android_FaceBook.
    /// </summary>
    public void OnFBLogin()
    {
        AccountControl.Channel = ChannelType.Android_FaceBook;
        FaceBookSdk.login(); 
    }

    /// <summary>
    /// Reopens the login-type chooser and hides the start, set and current-account widgets, so the
    /// player must pick a login type again.
    /// </summary>
    public void OnChangeDraviTraCurrent()
    {
        Debug.Log(">>>>>>>>>>>>>>>");

        DraviTraLoginObj.SetActive(true);
        loginCurrentInfo.SetActive(false);
        loginCurrentTip.SetActive(false);
        DravitraStartGameBT.SetActive(false);
        DravitraSetButton.SetActive(false);

       

    }

    /// <summary>
    /// Replays the saved login type, read from the "DraviTraLoginType" int (0 when unset), and also
    /// stores it in DraviTraCallbackController.loginType. The Privalor type also logs in at once
    /// with the saved credentials, with loginLogicServer false, and only when a name is saved. Any
    /// other stored value does nothing beyond that assignment.
    /// </summary>
    public void AutoDraviTraLogin()
    {
       
        DraviTraLoginType type = (DraviTraLoginType)PlayerPrefs.GetInt("DraviTraLoginType", 0);
        DraviTraCallbackController.loginType = type;

        if (type == DraviTraLoginType.Visitor)
        {

            OnDraviTraVisitorLogin();
        }
        else if (type == DraviTraLoginType.Privalor)
        {
            OnFenvonexSelfLogin();
            string loginName = PlayerPrefs.GetString("loginName", string.Empty);
            string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
            if (!string.IsNullOrEmpty(loginName))
            {
                StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPassword, AccountControl.instance.currentServerId, loginLogicServer: false));
            }
        }
        else if (type == DraviTraLoginType.Facebook)
        {
            OnDraviTraFBLogin();
        }
    }

    /// <summary>
    /// Static gate for the facebook branch of ToLogin. OnDraviTraFBLogin sets it to true, and this
    /// class never clears it.
    /// </summary>
    static public bool isokDraviTraFB=false;

  

    /// <summary>
    /// Records facebook as the login type and switches the channel to Android_DraviTraFB before
    /// starting the SDK login. Setting isokDraviTraFB lets later ToLogin calls go to facebook too.
    /// </summary>
    public void OnDraviTraFBLogin()
    {
         DraviTraCallbackController.loginType = DraviTraLoginType.Facebook;
        isFenvonexLogin = false;
        AccountControl.Channel = ChannelType.Android_DraviTraFB;
        isokDraviTraFB = true;
        FaceBookSdk.login(); 
    }

    /// <summary>
    /// Switches to the visitor type. With no saved name, it also registers a guest account with the
    /// device id as both arguments. Either way the chooser closes and the start button appears;
    /// with a saved name, the login waits for StartGame.
    /// </summary>
    public void OnDraviTraVisitorLogin()
    {
        isFenvonexLogin = false;
        AccountControl.Channel = ChannelType.Android_DraviTra;
        isokDraviTraVistor = true;
        DraviTraCallbackController.loginType = DraviTraLoginType.Visitor;
        string loginName = PlayerPrefs.GetString("loginName");
        if (loginName == null || loginName.Equals(string.Empty))
        {
            string deviceid = DraviTraGameSDK.getDeviceid();
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GuestRegist(deviceid, deviceid));
            DraviTraLoginObj.SetActive(false);
            DravitraStartGameBT.SetActive(true);

        }
        else
        {
            DraviTraLoginObj.SetActive(false);
            DravitraStartGameBT.SetActive(true);
        }


    }
    public void HideVersterType()
    {
        DraviTraLoginObj.SetActive(false);
        DravitraStartGameBT.SetActive(true);
    }
  
    /// <summary>
    /// isFenvonexLogin is set before the refresh request, so the state is already in place when
    /// SetDraviTraPlatform runs from Refresh and shows the current account and saved list.
    /// </summary>
    public void OnFenvonexSelfLogin()
    {
        AccountControl.Channel = ChannelType.Android_DraviTra; 
        DraviTraCallbackController.loginType = DraviTraLoginType.Privalor;
        DraviTraLoginObj.SetActive(false);
        loginCurrentInfo.SetActive(true);
        loginCurrentTip.SetActive(true);
        DravitraSetButton.SetActive(false);
        DravitraStartGameBT.SetActive(true);
        
        isFenvonexLogin = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
	public void OnVkLogin()
	{
		AccountControl.Channel = ChannelType.Android_VK;
		VkSdk.login();
	}
	public void OnFenveviaLogin()
	{
		AccountControl.Channel = ChannelType.Android_Fenvevia;
		FenveviaSdk.login();
	}
    public void OnLoginSelf()
    {
        AccountControl.Channel = ChannelType.Android_RusPrivaLor;
        Refresh();
    }

    public void OnSwitchQQPlatform()
    {
        TencentSdk.loginQQ();
    }

    public void OnSwitchWXPlatform()
    {
        TencentSdk.loginWX();
    }

    /// <summary>
    /// On Android_UC, the SDK login starts only once UCConfig reports it has initialised; before
    /// that a toast with code 101 is shown. Every other channel goes through ToLogin.
    /// </summary>
    public void OnChannelLogin()
    {
        if (AccountControl.Channel == ChannelType.Android_UC)
        {
			if (UCConfig.inited)
			{
				UCGameSdk.login(false, string.Empty);
			}
			else
			{
				UCGameSdk.ShowToast(101);
			}
        }
        else
        {
            ToLogin();
        }
    }

    /// <summary>
    /// pro is a whole percent. Multiplying by 1.0f makes the division floating-point, so for
    /// example 45 gives 0.45 on the bar and "[b]45%" on the label, where integer division would
    /// give 0. The loading view is re-shown on every call.
    /// </summary>
    public void SetLoadPro(int pro)
    {
        
        NGUITools.SetActive(LoadObj, true);
        loadPro.value = pro * 1.0f / 100;
        loadProLabel.text = "[b]" + pro + "%";


    }

    /// <summary>
    /// Switches from the loading view to the login view, then shows the self-login root for the
    /// channels that use it. Area-driven login items and several SDK channels leave it hidden. It
    /// ends with Refresh so the labels match the state just set.
    /// </summary>
    public void ShowLogin()
    {
        Debug.Log(" onchenge show login ------>");
        NGUITools.SetActive(LoadObj, false);
        LoginObj.SetActive(true);
        languagePool.Init(Config.LanguageItem, 1, languageGrid.gameObject);

            // Sets the "FirstGame" flag to 1 on the first run and leaves it unchanged on later
            // runs.
            int firstGame = PlayerPrefs.GetInt("FirstGame", 0);
            if (firstGame == 0)
            {
                PlayerPrefs.SetInt("FirstGame", 1);
            }
            
            if (AccountControl.Channel == ChannelType.Android_LJ)
            {
                selfLoginObj.SetActive(true);
            }
            else if (AccountControl.Channel == ChannelType.Android_UC)
            {
            }
            else if (AccountControl.Channel == ChannelType.Android_Mi)
            {
                selfLoginObj.SetActive(true);
            }
            else if (AccountControl.Channel == ChannelType.Android_Oppo)
            {
                selfLoginObj.SetActive(true);
            }
            else if (AccountControl.Channel == ChannelType.Android_Tencent)
            {
                if (TencentConfig.logined)
                {
                    channelLoginObj.SetActive(true);
                }
            }
            else if (AccountControl.Channel == ChannelType.Android_360)
            {
                selfLoginObj.SetActive(true);
            }
            else if (AccountControl.Channel == ChannelType.Android_BD ||
                     AccountControl.Channel == ChannelType.Android_BD_GF)
            {
                selfLoginObj.SetActive(true);
            }
            else if (AccountControl.Channel == ChannelType.Android_Vivo)
            {
                selfLoginObj.SetActive(true);
            }
            else if(AccountControl.Channel==ChannelType.Android_LanGang)
            {

            }else if(AccountControl.Channel==ChannelType.Android_DraviTra||AccountControl.Channel==ChannelType.Android_DraviTraFB)
            {
                loginCurrentTip.SetActive(false);
                loginCurrentInfo.SetActive(false);
                DraviTraSelfObj.SetActive(true);
            }
            else if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Formosa || AccountControl.GetInstance().GetAreaType() == AreaType.Germany || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
            {

            }
            else
            {
                selfLoginObj.SetActive(true);
            }

        Refresh();
    }

    public void ShowFirstGame()
    {
        NGUITools.SetActive(FirstGameObj, true);
    }

    public void HideFirstGame()
    {
        NGUITools.SetActive(FirstGameObj, false);
    }

    /// <summary>
    /// Schedules the one-shot notification only when a player object exists, then closes the
    /// network before quitting. Application.Quit has no effect inside the Unity editor.
    /// </summary>
    public void Exit()
    {
        if (GameManager.GetInstance().GetPlayer() != null)
        {
            NotificationManager.GetInstance().StartOnceNotification();
        }
        NetManager.GetInstance().CloseNet();
        Application.Quit();
    }

    /// <summary>
    /// Both areas activate the list and then call Refresh, because Refresh only fills saved-account
    /// items while usersObj is active. The America area also moves the list to a fixed local
    /// position.
    /// </summary>
    public void ShowUserList()
    {
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            usersObj.SetActive(true);
            usersObj.transform.localPosition = new Vector3(0,10, 0);
            Refresh();
        }
        else
        {
            usersObj.SetActive(true);
            Refresh();
        }        
    }
   

    public void HideUserList()
    {
        usersObj.SetActive(false);
    }

    /// <summary>
    /// Does nothing unless Init created a login item, that is, outside the Europe, Russian, Formosa
    /// and Germany areas.
    /// </summary>
    public void AutoLogin()
    {
        if (loginItem != null)
        {
            Debug.Log("Startpanel loginItem.AutoLogin () ");
            loginItem.AutoLogin();
        }
    }
    /// <summary>
    /// Toggles the language grid. Each opening refills the pool from LanguagePool.GetLanguageList
    /// and repositions the grid; closing just hides it.
    /// </summary>
    public void ShowLanguageGridObj()
    {
        if (!LanguageGridObj.activeSelf)
        {
            LanguageGridObj.SetActive(true);
            languagePool.Refresh(LanguagePool.GetLanguageList(), "SetItem", string.Empty);
            languageGrid.Reposition();

        }
       
        else
        {
            LanguageGridObj.SetActive(false);
        }
    }
    
    
    /// <summary>
    /// Acts only on the Android_Fenvevia channel; for every other channel this handler does
    /// nothing.
    /// </summary>
    public void OnStartGame()
    {
        if (AccountControl.Channel == ChannelType.Android_Fenvevia)
        {
            StartGame();
        }
    }
    /// <summary>
    /// Returns null unless Init created an area-specific login item.
    /// </summary>
    public BaseLoginItem GetLoginItem()
    {
        return loginItem;
    }
}
