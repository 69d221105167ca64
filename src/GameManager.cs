// The game's start and its global state: loads the config, string tables and data pools, checks the version, shows the start panel; keeps the logged-in Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using LitJson;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    /// <summary>A payment SDK is open: pausing the app must not drop the connection.</summary>
    public static bool IsChongZhi = false;
    /// <summary>The store is reviewing this build (from GetStatus).</summary>
    public static bool isInReview = false;

    public bool IsTest = false;
    /// <summary>The opening demo fight is running (FightDemoManger).</summary>
    public bool IsDemo = false;
    public bool isVisitorLogin = false;
    public bool isRefrush = false;
    public bool isBDingFB = false;
    public bool isBdingTips = false;
    /// <summary>Low-memory device: panels are unloaded when the main panel shows.</summary>
    public bool isLow = false;
    public float FightTimeScale = 1f;
    public float gravity = -9.8f;
    /// <summary>Level from which the MyCard pay button shows (from GetStatus).</summary>
    public int mycardLevel = 0;
    /// <summary>Level from which the player is asked for a store comment.</summary>
    public int commentLevel = 10;
    public string commentUrl = string.Empty;
    public UIRoot uiRoot;
    public Camera effectCamera;

    private Player player;
    private readonly List<string> exceptionCache = new List<string>();

    public static GameManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    IEnumerator Start()
    {
        yield return StartCoroutine(Config.LoadConfig());
        Config.GetResourcesVersion();
        yield return StartCoroutine(Config.InitConfigStaticStringUnchanged());
        yield return StartCoroutine(Config.InitConfigStaticString());
        yield return StartCoroutine(ReadPools(false));
        yield return StartCoroutine(ResManager.GetInstance().JudgeVersion());
        PanelManager.GetInstance().ShowPanel(Config.StartPanel);
        yield return StartCoroutine(AccountControl.GetInstance().GetServerList());
        ((StartPanel)PanelManager.GetInstance().GetPanel(Config.StartPanel)).ShowLogin();   // loaded: the StartPanel's first Show leaves its login part to the start
    }

    /// <summary>Reads (or re-reads) every data pool: the IDatabase classes of the game.</summary>
    private IEnumerator ReadPools(bool isReRead)
    {
        List<Type> types = new List<Type>();
        foreach (Type t in typeof(IDatabase).Assembly.GetTypes())
        {
            if (t.IsSubclassOf(typeof(IDatabase)) && !t.IsAbstract && t != typeof(LoginServerPool)) types.Add(t);
        }
        // the language table first, the buff trigger conditions before the buffs that look them up
        List<Type> first = new List<Type> { typeof(LanguagePool), typeof(BuffTriggerConditionPool) };
        types.Sort((a, b) => first.Contains(a) || first.Contains(b)
            ? (first.Contains(a) ? first.IndexOf(a) : first.Count) - (first.Contains(b) ? first.IndexOf(b) : first.Count)
            : string.CompareOrdinal(a.Name, b.Name));
        foreach (Type t in types)
        {
            IDatabase db = (IDatabase)Activator.CreateInstance(t, true);
            yield return StartCoroutine(isReRead ? db.ReRead() : db.Read());
        }
    }

    /// <summary>Reloads the string tables and the pools (language change, examine mode).</summary>
    public IEnumerator ReloadPool()
    {
        yield return StartCoroutine(Config.InitConfigStaticString());
        yield return StartCoroutine(ReadPools(true));
    }

    public IEnumerator ChangeLanguage(string language)
    {
        PlayerPrefs.SetString("CurLanguage", language);
        yield return StartCoroutine(ReloadPool());
        PanelManager.GetInstance().RefrushCurrentPanel();
        PanelManager.GetInstance().RefrushTitlePanel();
    }

    public Player GetPlayer()
    {
        return player;
    }

    public Player NewPlayer()
    {
        player = new Player();
        return player;
    }

    public void ClearPlayer()
    {
        player = null;
    }

    /// <summary>True while a guide (tutorial) step is waiting to be done.</summary>
    public bool IsInGuide
    {
        get
        {
            if (player == null) return false;
            GuideController guide = player.GetHandler(HandlerType.GUIDE) as GuideController;
            return guide != null && guide.GetGuideQueue() != null;
        }
    }

    /// <summary>This device's id, made once and kept.</summary>
    public static string GetDeviceID()
    {
        string id = PlayerPrefs.GetString("DeviceID", string.Empty);
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("DeviceID", id);
        }
        return id;
    }

    public static int GetPlatformId()
    {
        return int.Parse(Config.GetPlatform());
    }

    public static string GetMacAddress()
    {
        try
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = ni.GetPhysicalAddress().ToString();
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Length > 0) return mac;
            }
        }
        catch (Exception) { }
        return GetDeviceID();
    }

    /// <summary>The requests sent once the main scene shows after login.</summary>
    public IEnumerator OnLoginSendMsgEnumerator()
    {
        PlayerAction.GetInstance().ApplyServerTime();
        yield return null;
        PlayerAction.GetInstance().ApplyLvMax();
        yield return null;
        PlayerAction.GetInstance().ApplyFunctionShieldState();
        yield return null;
        FundAction.GetInstance().ApplyLevelRewardList();
        yield return null;
    }

    /// <summary>Fetches the announcements from the login server and shows them.</summary>
    public void goMainAnnounnce()
    {
        StartCoroutine(MainAnnounceE());
    }

    private IEnumerator MainAnnounceE()
    {
        WWWForm form = new WWWForm();
        form.AddField("channel", AccountControl.GetCustomChannel().ToString());
        form.AddField("logicId", AccountControl.GetInstance().currentServerId.ToString());
        WWW www = new WWW(Config.LoginServerURL + Config.GetMainAnnounce, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) yield break;
        // {"list":[...]}: each entry's keys are MainAnnounce's fields
        List<MainAnnounce> announces = JsonMapper.ToObject<List<MainAnnounce>>(JsonMapper.ToObject(www.text)["list"].ToJson());
        if (announces.Count > 0) TipManager.GetInstance().ShowMainAnnounceTip(announces);
    }

    /// <summary>Asks the login server whether this build is in store review (Config.status) and from which level MyCard shows.</summary>
    public IEnumerator GetStatus()
    {
        WWWForm form = new WWWForm();
        form.AddField("channel", AccountControl.GetCustomChannel().ToString());
        form.AddField("v1", Config.Version1);
        form.AddField("v2", Config.Version2);
        form.AddField("v3", Config.Version3);
        WWW www = new WWW(Config.LoginServerURL + "getStatus", form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error)) yield break;
        JsonData jd = JsonMapper.ToObject(www.text);
        Config.status = (int)jd["status"];
        isInReview = Config.status == 1;
        mycardLevel = (int)jd["mycardLevel"];
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>After a level-up: asks once for a store comment when the level is reached.</summary>
    public void ShowCommentTip(byte level)
    {
        Player p = GetPlayer();
        if (p != null && level < commentLevel && p.level >= commentLevel && !isInReview)
        {
            StartCoroutine(ShowCommentTipE(false));
        }
    }

    public IEnumerator ShowCommentTipE(bool isForce)
    {
        yield return null;
        Player p = GetPlayer();
        if (p != null && (isForce || PlayerPrefs.GetInt("CommentTip" + p.id, 0) == 0))
        {
            TipManager.GetInstance().ShowCommentTip(commentUrl);
        }
    }

    public void GotoFacebookFans(bool isForce)
    {
        Player p = GetPlayer();
        if (p != null && (isForce || PlayerPrefs.GetInt("FacebookFansTip" + p.id, 0) == 0))
        {
            TipManager.GetInstance().ShowGotoFacebookFans();
        }
    }

    /// <summary>Puts the effect camera at the given depth (1 under the plot window, 3 over the UI).</summary>
    public void SetEffectCamera(int depth)
    {
        if (effectCamera != null) effectCamera.depth = depth;
    }

    /// <summary>Keeps a client error and reports it to the login server's system points.</summary>
    public IEnumerator ClientExceptionCacheSend(Exception e, string tag)
    {
        string info = tag + ": " + e.Message;
        if (exceptionCache.Contains(info)) yield break;
        exceptionCache.Add(info);
        yield return StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(201, info));
    }
}
