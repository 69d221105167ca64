/*
 * Keeps the iOS login session in a single persistent object and reacts to login results. Login
 * reuses a cached session by replaying onloginFinish; with no cached session it calls the platform
 * login hook. onloginFinish and onCheckSession store only non-empty sessions, and Logout clears
 * the cache.
 */
using System;
using UnityEngine;

public class FenveviaIosSdk : MonoBehaviour
{
    public string UCBSession = string.Empty;

    private static FenveviaIosSdk instance;

    private string UCBGameAccount;

    private int playerCSstate;

    private FenveviaPlatformState mucubeplatformstate = new FenveviaPlatformState();

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads. Later copies destroy
    /// their own GameObject, so GetInstance returns null until one Start has run.
    /// </summary>
    private void Start()
    {
        if (instance != null)
        {
            UnityEngine.Object.Destroy(base.gameObject);
            return;
        }
        instance = this;
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
    }

    public static FenveviaIosSdk GetInstance()
    {
        return instance;
    }

    public void Init()
    {
        Debug.Log("Init");
        mucubeplatformstate.FenveviaIosInit();
    }

    public void onloginFinish(string ucbsession)
    {
        Debug.Log("onloginFinish");
        // A null or empty session is ignored, which leaves the login flag and any pending bind
        // unchanged.
        if (!string.IsNullOrEmpty(ucbsession))
        {
            UCBSession = ucbsession;
            AccountControl.GetInstance().IsLoginSdk = true;
            if (RussCallbackMessage.IsBangDing)
            {
                RussCallbackMessage.IsBangDing = false;
                GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().LoginFenvevia(UCBSession, AccountControl.instance.currentServerId));
            }
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }

    public void onCheckSession(string Session)
    {
        Debug.Log("onCheckSession");
        if (!string.IsNullOrEmpty(Session))
        {
            UCBSession = Session;
        }
    }

    public void LoginOut()
    {
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
    }

    public void Login()
    {
        if (string.IsNullOrEmpty(UCBSession))
        {
            Debug.Log("Login");
            mucubeplatformstate.FenveviaIosLogin();
            return;
        }
        onloginFinish(UCBSession);
    }

    public void Logout()
    {
        Debug.Log("Logout");
        UCBSession = string.Empty;
        mucubeplatformstate.FenveviaIosLogout();
    }
}
