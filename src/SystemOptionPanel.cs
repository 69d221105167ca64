/*
 * Runs the settings panel. Start and Refresh decide which buttons and sub-windows are visible,
 * based on AccountControl.Channel and the area type. Button handlers open or close those
 * sub-windows or hand work to SDK wrappers, AccountControl, GameManager coroutines and
 * SystemOptionAction. Visibility rules run in sequence, so a later check in the same method
 * overrides an earlier one for the same object. Password changes post an HTTP form and map the
 * reply text to tips, while account deletion goes through two prompts and needs typed
 * confirmation. ChangeShenHeSprite picks a sprite name once from AccountControl.isExamineMode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SystemOptionPanel : BasePanel
{
    #region

    public UILabel Label_ID;

    public UIInput Input_ID;

    public GameObject Win_Spread;        //推广
    public GameObject Win_GiftPackage;   //领取礼包窗口

    public GameObject Win_GMOnLine;    // GM在线联系窗口

    public GameObject Win_Sound;         //声音设置窗口

    public GameObject tencentObj;
    public UILabel labTencentLogin;

    public GameObject DuiHuanObj;
    public GameObject Btn_PassWord;
    public GameObject QQObj;

    public GameObject Win_PassWord;
    public UIInput Input_Old;
    public UIInput Input_New1;
    public UIInput Input_New2;

    public UILabel tipDesc;

    public UIInput InputDellet;
    public GameObject certificationTipObj;
    public GameObject SecondPromptTipObj;

    public UILabel switchAccountLabel;
    public GameObject lanGangChanel;
    public GameObject UISpriteDian;
    public GameObject Obj_Fenvevia;
    public GameObject Obj_NoFenvevia;
    public GameObject Obj_HaveFenvevia;
    public GameObject Btn_invite;
    public GameObject Btn_share;
    public GameObject DraviTraFBbD;
    public GameObject bingDingBT;
    public UILabel bdstring;
    public GameObject bingDingBT_End;
    public UILabel bdString_End;
    public GameObject fbBDingTipPanel;
    public GameObject MGloginoutBT;
    public RussBangdingItem bangdingItem;
    public GameObject Obj_CommentTip;
    public GameObject Obj_FacebookFenSi;
    public GameObject Btn_Mycard;
    public UIGrid btngrid;
    public GameObject VKBtn;
    public UIGrid languageGrid;
    public GameObject languageObj;
    /// <summary>
    /// Set by ShowLanguageTips and used by ChangeLanguage, so the chosen entry is kept while the
    /// confirmation tip is open.
    /// </summary>
    private LanguageData curLanguageData;
    public GameObject LanguageTips;
    /// <summary>
    /// Confirmation text built by ShowCertificationTip; ShowSecondPromptTip compares the typed
    /// input against it.
    /// </summary>
    private string strTip;
    #endregion

    public UIItemListPool languagePool = new UIItemListPool();

    private static GmOnLineContoller gmonlineController
    {
        // Read from the current player on each access; the explicit cast throws if the handler is
        // of another type.
        get { return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline); }
    }
    #region mono



    // Use this for initialization
    void Start()
    {
        Win_Sound.GetComponent<SoundOptionPanel>().Init();
        if (AccountControl.Channel == ChannelType.Android_Tencent)
        {
            tencentObj.SetActive(true);
        }
        else
        {
            tencentObj.SetActive(false);
        }
        // From here on, later checks override earlier ones. Win_GMOnLine starts visible and is
        // hidden again for the China area and for Android_Sj. Btn_PassWord follows the channel
        // list, is forced off for Android_LanGang, and is turned on for Android_Sj when the
        // account platform is MilaNor.
        Win_PassWord.SetActive(false);
        Win_GMOnLine.SetActive(true);
        DraviTraFBbD.SetActive(false);
        MGloginoutBT.SetActive(false);
        QQObj.SetActive(true);
        // QQObj stays visible only in the China area.
        if (AccountControl.GetInstance().GetAreaType() != AreaType.China)
        {
            QQObj.SetActive(false);
        }
        certificationTipObj.SetActive(false);
        SecondPromptTipObj.SetActive(false);
        // Channels in this list start with the password button; all others start without it.
        if (AccountControl.Channel == ChannelType.App_Store ||
            AccountControl.Channel == ChannelType.WPFULL ||
            AccountControl.Channel == ChannelType.Android_IappPay ||
            AccountControl.Channel == ChannelType.Android_Xmwan ||
            AccountControl.Channel == ChannelType.Android_17huang ||
            AccountControl.Channel == ChannelType.Android_Ptbus ||
            AccountControl.Channel == ChannelType.Android_TTGame ||
            AccountControl.Channel == ChannelType.Android_Media ||
            AccountControl.Channel == ChannelType.Android_TieXue1 ||
            AccountControl.Channel == ChannelType.Android_TieXue2 ||
            AccountControl.Channel == ChannelType.Android_TieXue3 ||
            AccountControl.Channel == ChannelType.Android_TieXue4 ||
            AccountControl.Channel == ChannelType.Android_TieXue2 ||
            AccountControl.Channel == ChannelType.Android_TieXue3 ||
            AccountControl.Channel == ChannelType.Android_Fenvevia)
        {
            Btn_PassWord.SetActive(true);
        }
        else
        {
            Btn_PassWord.SetActive(false);
        }
        if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            // LanGang shows its own block and hides the password button and both deletion prompts,
            // though the area check below can still hide the GM window.
            Win_GMOnLine.SetActive(true);
            lanGangChanel.SetActive(true);
            Btn_PassWord.SetActive(false);
            certificationTipObj.SetActive(false);
            SecondPromptTipObj.SetActive(false);
        }
        else if (AccountControl.Channel == ChannelType.Android_DraviTra)
        {
            DraviTraFBbD.SetActive(true);
            // GameManager.isRefrush chooses between the finished text and button and the
            // unfinished ones.
            if (GameManager.GetInstance().isRefrush)
            {
                // Turns literal backslash-n pairs in the configured text into real line breaks.
                bdString_End.text = Config.ConfigString[6701].Replace("\\n", "\n");
                bingDingBT_End.gameObject.SetActive(true);
                bingDingBT.gameObject.SetActive(false);
            }
            else
            {
                bingDingBT.gameObject.SetActive(true);
                bingDingBT_End.gameObject.SetActive(false);
                bdstring.text = Config.ConfigString[6700].Replace("\\n", "\n");
            }
        }


        


        if (AccountControl.GetInstance().GetAreaType() == AreaType.China)
        {
            Win_GMOnLine.SetActive(false);
        }
        if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            // The button is only switched on here, never off, so other platforms keep the state
            // set by the channel list.
            if (BravoVel.GetInstance().milaNorAccount != null)
            {
                if (BravoVel.GetInstance().milaNorAccount.platformID == MilaNorPlatformID.MilaNor)
                {
                    Btn_PassWord.SetActive(true);
                }
            }
            Win_GMOnLine.SetActive(false);
        }
    }
    public override IEnumerator Init()
    {
        // The sound panel's Init also runs in Start, Show and OnSound, so it is refreshed each
        // time the panel or the window appears.
        Win_Sound.GetComponent<SoundOptionPanel>().Init();

        // Builds the language item pool under languageGrid; Refresh fills it with the language
        // list.
        languagePool.Init(Config.LanguageItem, 1, languageGrid.gameObject);

        yield break;
    }
    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        Win_Sound.GetComponent<SoundOptionPanel>().Init();
        // The status coroutine runs on GameManager, so deactivating this panel does not stop it.
        GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().GetStatus());
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        // Default label text, replaced below for the Android_360 and Android_Vivo channels.
        switchAccountLabel.text = Config.ConfigString[1561];
        if (AccountControl.Channel == ChannelType.Android_360 || AccountControl.Channel == ChannelType.Android_Vivo)
        {
            switchAccountLabel.text = Config.ConfigString[1560];
        }
        if (AccountControl.Channel == ChannelType.Android_Tencent)
        {
            // A platform value that matches neither case leaves the label text as it was.
            if (TencentConfig.platform == (int)TencentPlatform.Qq)
            {
                labTencentLogin.text = Config.ConfigString[2064];
            }
            else if (TencentConfig.platform == (int)TencentPlatform.Wechat)
            {
                labTencentLogin.text = Config.ConfigString[2065];
            }
        }
        DuiHuanObj.SetActive(true);
        // The dot marker mirrors the GM handler's pubCurState on every refresh.
        if (gmonlineController.pubCurState)
        {
            UISpriteDian.SetActive(true);
        }
        else
        {
            UISpriteDian.SetActive(false);
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian ||
            AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            if (AccountControl.Channel == ChannelType.Android_RusChengYou)
            {
                // Same rule as CheckRussBangding: any one of these three IDs in BdingChannel
                // counts as bound.
                if (AccountControl.GetInstance().BdingChannel.Contains(1004) || AccountControl.GetInstance().BdingChannel.Contains(1002)
                    || AccountControl.GetInstance().BdingChannel.Contains(1003))
                {
                    Obj_NoFenvevia.SetActive(false);
                    Obj_HaveFenvevia.SetActive(true);
                }
                else
                {
                    Obj_NoFenvevia.SetActive(true);
                    Obj_HaveFenvevia.SetActive(false);
                }
            }
            else
            {
                Obj_Fenvevia.SetActive(false);
                Obj_NoFenvevia.SetActive(false);
                Obj_HaveFenvevia.SetActive(false);
            }
            bangdingItem.Refresh();
        }
        else
        {
            // Outside these areas only Obj_Fenvevia is hidden; Obj_NoFenvevia and Obj_HaveFenvevia
            // keep whatever state they had.
            Obj_Fenvevia.SetActive(false);
        }
        if (AccountControl.Channel == ChannelType.Android_DraviTra)
        {
            DraviTraFBbD.SetActive(true);
        }
        // The logout button appears only for Android_DraviTraFB while DraviTraConfig.logined is
        // true.
        if (AccountControl.Channel == ChannelType.Android_DraviTraFB && DraviTraConfig.logined)
            MGloginoutBT.SetActive(true);
        else
            MGloginoutBT.SetActive(false);
        if (AccountControl.Channel == ChannelType.Android_DraviTra)
        {
            DraviTraFBbD.SetActive(true);
            if (GameManager.GetInstance().isRefrush)
            {
                bdString_End.text = Config.ConfigString[6701].Replace("\\n", "\n");
                bingDingBT_End.gameObject.SetActive(true);
                bingDingBT.gameObject.SetActive(false);
            }
            else
            {
                bingDingBT.gameObject.SetActive(true);
                bingDingBT_End.gameObject.SetActive(false);
                bdstring.text = Config.ConfigString[6700].Replace("\\n", "\n");
            }
        }
        // Refresh hides the GM window for more areas than Start does (also America, Russian and
        // Europe), so after a refresh it remains only in other areas and never on Android_Sj.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.China
            || AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            Win_GMOnLine.SetActive(false);
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian
          || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            Win_GMOnLine.SetActive(false);
        }

        if (AccountControl.GetInstance().GetAreaType() == AreaType.China)
        {
            Win_GMOnLine.SetActive(false);
        }
        if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            if (BravoVel.GetInstance().milaNorAccount != null)
            {
                if (BravoVel.GetInstance().milaNorAccount.platformID == MilaNorPlatformID.MilaNor)
                {
                    Btn_PassWord.SetActive(true);
                }
            }
            Win_GMOnLine.SetActive(false);
        }
        // An unassigned reference makes this check false and skips the block. Each tip is hidden
        // first and shown only on Android_Sj while that GameManager static flag is false.
        if (Obj_CommentTip)
        {
            Obj_CommentTip.SetActive(false);
            if (AccountControl.Channel == ChannelType.Android_Sj)
            {
                if (!GameManager.isInReview)
                {
                    Obj_CommentTip.SetActive(true);
                }
                else
                {
                    Obj_CommentTip.SetActive(false);
                }
            }
        }
        if (Obj_FacebookFenSi)
        {
            Obj_FacebookFenSi.SetActive(false);
            if (AccountControl.Channel == ChannelType.Android_Sj)
            {
                if (!GameManager.isInReview)
                {
                    Obj_FacebookFenSi.SetActive(true);
                }
                else
                {
                    Obj_FacebookFenSi.SetActive(false);
                }
            }
        }
        if (Btn_Mycard)
        {
            // Shown only on Android_Sj once the player's level reaches GameManager.mycardLevel.
            if (AccountControl.Channel == ChannelType.Android_Sj && GameManager.GetInstance().GetPlayer().level >= GameManager.GetInstance().mycardLevel)
            {
                Btn_Mycard.SetActive(true);
            }
            else
            {
                Btn_Mycard.SetActive(false);
            }
            // Re-lays out the button grid after this button's visibility may have changed.
            btngrid.Reposition();
        }
        languageObj.SetActive(false);
        // The language entries are rebuilt from LanguagePool on every refresh, while their
        // container is hidden.
        languagePool.Refresh(LanguagePool.GetLanguageList(), "SetItem", string.Empty);
    }
    #endregion

    public void CommentTip()
    {
        GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ShowCommentTipE(true));
    }

    public void FacebookFenSi()
    {
        GameManager.GetInstance().GotoFacebookFans(true);
    }

    public void OnLogotTencent()
    {
        // Sets isNeedTencentLogin before starting the relogin coroutine on GameManager, then
        // redraws the current panel.
        TencentSdk.logout();
        TencentConfig.logined = false;
        TencentConfig.isNeedTencentLogin = true;
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void OnDraviTraLoginout()
    {
        // Same sequence as the Tencent logout: SDK logout, flag cleared, relogin on GameManager,
        // then a redraw.
        FaceBookSdk.LoginOut();
        DraviTraConfig.logined = false;
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    public void LanGangCancelAccount()
    {
        // First step of account deletion: shows the first prompt, from which ShowCertificationTip
        // opens the second.
        if (certificationTipObj != null)
        {
            certificationTipObj.SetActive(true);
        }

    }

    public enum WindowType
    {
        Spread = 1,           //推广
        GiftPackage = 2,      //礼包
        Sound = 3,            //声音设备
    }

    public WindowType WinType = WindowType.Spread;

    #region function



    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        // Returns to the window that was shown before this panel.
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    /// <summary>
    /// 显示第二个提示框
    /// </summary>
    public void ShowCertificationTip()
    {

        if (SecondPromptTipObj != null)
        {
            SecondPromptTipObj.SetActive(true);
            //拼接字符串
            strTip = Config.ConfigString[6683];
            if (!string.IsNullOrEmpty(strTip))
            {
                string str = Config.ConfigString[6682];
                string targetStr = str.Replace("{1}", strTip);
                tipDesc.text = targetStr;
            }
        }
    }

    /// <summary>
    /// 关闭第一个提示框
    /// </summary>
    public void CloseCertificationTip()
    {
        certificationTipObj.SetActive(false);
    }

    /// <summary>
    /// 关闭第二个提示框
    /// </summary>
    public void CloseSecondPromptTip()
    {
        SecondPromptTipObj.SetActive(false);
    }

    /// <summary>
    /// 输入账号密码确认
    /// </summary>
    public void ShowSecondPromptTip()
    {
        // Deletion needs non-empty input equal to strTip. If ShowCertificationTip never ran,
        // strTip is null and every input ends in tip 10091.
        if (!InputDellet.value.Equals(string.Empty) && InputDellet.value.Equals(strTip))
        {
            AccountControl.GetInstance().StartCoroutine(AccountControl.GetInstance().DelAccount());
        }
        else
        {
            TipManager.GetInstance().ShowTip(10091, null, null, null, null);
        }
    }

    /// <summary>
    /// 公告
    /// </summary>
    public void OnNotice()
    {
        activityController.ApplyActivityList();
    }

    /// <summary>
    /// Uses as, so a handler of another type yields null instead of throwing.
    /// </summary>
    ActivityController activityController { get { return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController); } }
    Player player { get { return GameManager.GetInstance().GetPlayer(); } }
    /// <summary>
    /// 打开推广窗口
    /// </summary>
    public void OnSpread()
    {
        Win_Spread.SetActive(true);
        // Shows the player's own id in the spread window.
        Label_ID.text = player.id.ToString();
    }

    /// <summary>
    /// 关闭推广窗口
    /// </summary>
    public void CancelSpread()
    {
        Win_Spread.SetActive(false);
    }

    /// <summary>
    /// 分享
    /// </summary>
    public void SpreadClick()
    {
        int spreadId;
        // Non-numeric input returns silently, without a tip.
        if (!int.TryParse(Input_ID.value, out spreadId))
        {
            return;
        }
        SystemOptionAction.GetInstance().SendSpread(spreadId);
    }

    /// <summary>
    /// 打开礼包窗口
    /// </summary>
    public void OnGiftPackage()
    {
        Win_GiftPackage.SetActive(true);
    }

    public void OnMyCard()
    {
        GameManager.GetInstance().StartCoroutine(BravoVel.GetInstance().ToMyCard());
    }

    /// <summary>
    /// 关闭礼包窗口
    /// </summary>
    public void CancelGiftPackage()
    {
        Win_GiftPackage.SetActive(false);
    }

    /// <summary>
    /// 打开声音窗口
    /// </summary>
    public void OnSound()
    {
        Win_Sound.SetActive(true);
        Win_Sound.GetComponent<SoundOptionPanel>().Init();
    }

    /// <summary>
    /// 关闭声音窗口
    /// </summary>
    public void CancelSound()
    {
        Win_Sound.SetActive(false);
    }

    /// <summary>
    /// 更换账号
    /// </summary>
    public void OnChengePlayer()
    {
        // The once-notification is started before the relogin coroutine begins.
        NotificationManager.GetInstance().StartOnceNotification();
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
    }

    /// <summary>
    /// 打开密码窗口
    /// </summary>
    public void OpenPassword()
    {
        Win_PassWord.SetActive(true);
    }

    /// <summary>
    /// 关闭密码窗口
    /// </summary>
    public void CancelPassword()
    {
        Win_PassWord.SetActive(false);
    }

    /// <summary>
    /// 绑定调用函数 
    /// </summary>
    public void BdingFenvevia()
    {
        FenveviaSdk.login();
    }
    public void BdingFB()
    {
        // Only shows the tip panel; toLoginFBforBD performs the login.
        if (!fbBDingTipPanel.activeSelf)
        {
            fbBDingTipPanel.SetActive(true);
        }
    }
    public void toLoginFBforBD()
    {
        FaceBookSdk.login();
        // isBDingFB is set right after the login call and before any result is known.
        GameManager.GetInstance().isBDingFB = true;
        fbBDingTipPanel.SetActive(false);
    }
    public void hideFBtipPanel()
    {
        fbBDingTipPanel.SetActive(false);
    }

    /// <summary>
    /// 改密码
    /// </summary>
    public void ChangePassword()
    {
        // Any empty field gives tip 37, and mismatched new passwords give tip 20077; the request
        // starts only when both checks pass.
        if (Input_Old.value.Equals(string.Empty) || Input_New1.value.Equals(string.Empty) || Input_New2.value.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(37, null, null, null, null);
            return;
        }

        if (Input_New1.value != Input_New2.value)
        {
            TipManager.GetInstance().ShowTip(20077, null, null, null, null);
            return;
        }

        // Started on GameManager, so the request keeps running if this panel's object is
        // deactivated.
        GameManager.GetInstance().StartCoroutine(IEchangePassword());
    }

    /// <summary>
    /// 转圈改密码
    /// </summary>
    /// <returns></returns>
    public IEnumerator IEchangePassword()
    {
        WWWForm form = new WWWForm();
        // The username comes from the saved loginName preference, not from an input field.
        string name = PlayerPrefs.GetString("loginName");
        form.AddField("username", name);
        form.AddField("oldPassword", Input_Old.value);
        // Input_New2 equals Input_New1 here, because ChangePassword compared them.
        form.AddField("newPassword", Input_New2.value);
        form.AddField("channel", (int)AccountControl.Channel);

        string url = Config.LoginServerURL + Config.ChangeUserPassword;
        // Android_Sj posts to its own path on the same login server.
        if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            url = Config.LoginServerURL + Config.ChangeUserPasswordSJ;
        }
        WWW loginWWW = new WWW(url, form);
        yield return loginWWW;

        // A transport error gives tip 500. Reply "1" shows tip 36 and closes the window, while "2"
        // and "3" show tips 35 and 38; any other text shows nothing.
        if (loginWWW.error != null && !loginWWW.error.Equals(string.Empty))
        {
            TipManager.GetInstance().ShowTip(500, null, null, null, null);
        }
        else if (loginWWW.text.Equals("1"))
        {
            TipManager.GetInstance().ShowTip(36, null, null, null, null);
            Win_PassWord.SetActive(false);
        }
        else if (loginWWW.text.Equals("2"))
        {
            TipManager.GetInstance().ShowTip(35, null, null, null, null);
        }
        else if (loginWWW.text.Equals("3"))
        {
            TipManager.GetInstance().ShowTip(38, null, null, null, null);
        }
    }

    /// <summary>
    /// 打开GM
    /// </summary>
    public void openGmOnline()
    {
        // Opens the GM panel first; when message 3482 arrives, SystemOptionAction.getGmInfoList
        // fills the list and redraws the current panel.
        PanelManager.GetInstance().ShowPanel(Config.GmOnlinePanel, false, false);
        SystemOptionAction.GetInstance().getGmInfo();
    }

    public void ShareApp() {
        // DraviTraFB shares through its SDK coroutine; every other channel gets the generic share
        // tip with the same text.
        if (AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            GameManager.GetInstance().StartCoroutine(FaceBookSdk.ShareApp("battleship", "Let's Fight together!"));
        }
        else 
        {
            TipManager.GetInstance().ShowShareTips(1, null, "battleship", "Let's Fight together!", 0);
        }
    }

    public void Invite() {
        // Channels other than these three do nothing.
        if (AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            FaceBookSdk.Invite();
        }
        else if (AccountControl.Channel == ChannelType.Android_VK)
        {
            TipManager.GetInstance().ShowVkFriend();
            VkSdk.GetInviteList();
        }
    }

    public void OpenVKGroup() {
        Application.OpenURL("https://vk.com/example_group");
    }


    public void OpenBangding() {

        bangdingItem.gameObject.SetActive(true);
        bangdingItem.Refresh();

    }
    public void ShowLanguageTips(LanguageData data)
    {
        // Stores the selection so ChangeLanguage can use it after the player confirms in
        // LanguageTips.
        curLanguageData = data;
        LanguageTips.SetActive(true);
    }
    public void CloseLanguageTips()
    {
        LanguageTips.SetActive(false);
    }
    public void ChangeLanguage()
    {
        // With no stored selection, confirming does nothing.
        if(curLanguageData!=null)
        {
            GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ChangeLanguage(curLanguageData.name));
        }
    }
    public bool CheckRussBangding() {

        // Every channel except Android_RusChengYou counts as bound; that channel needs one of the
        // three IDs that Refresh also checks.
        if (AccountControl.Channel == ChannelType.Android_RusChengYou)
        {
            if (AccountControl.GetInstance().BdingChannel.Contains(1004) || AccountControl.GetInstance().BdingChannel.Contains(1002)
                    || AccountControl.GetInstance().BdingChannel.Contains(1003))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    
    }
    #endregion
}
/// <summary>
/// Picks a sprite name once in Start from AccountControl.isExamineMode, then resizes the sprite to
/// its pixel size with MakePixelPerfect. Later changes to the flag are not applied, and objects
/// without a UISprite are left alone.
/// </summary>
public class ChangeShenHeSprite : MonoBehaviour
{

    public string normalSpriteName;
    public string shenHeSpriteName;
    // Use this for initialization
    void Start()
    {
        var sprite = this.GetComponent<UISprite>();
        if (sprite)
        {
            if (AccountControl.isExamineMode)
            {
                sprite.spriteName = shenHeSpriteName;
            }
            else
            {
                sprite.spriteName = normalSpriteName;
            }
            sprite.MakePixelPerfect();
        }
    }
}
