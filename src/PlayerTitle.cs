// The title bar over the panels: the player's name, level, VIP and resources (Prefabs/Items/PlayerTitle, created under the UI root on first use); a click on the player's info opens the player's detail.
using UnityEngine;

public class PlayerTitle : MonoBehaviour
{
    private static PlayerTitle instance;

    /// <summary>Name, level and VIP: shown with ShowPlayerTitle(true) only.</summary>
    public GameObject playerInfoObj;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labVip;
    public UILabel labDiamond;
    public UILabel labGold;
    public UILabel labIron;
    public UILabel labOil;
    public UILabel labEnergy;
    /// <summary>The player's detail, opened by a click on playerInfoObj.</summary>
    public PlayerDetail playerDetail;

    public static bool IsHave()
    {
        return instance != null;
    }

    public static PlayerTitle GetInstance()
    {
        if (instance == null)
        {
            GameObject prefab = ResManager.LoadExist(Config.ComponentItemPath + Config.PlayerTitle) as GameObject;
            PanelManager pm = PanelManager.GetInstance();
            GameObject parent = pm.baseWindow != null ? pm.baseWindow : pm.gameObject;
            instance = NGUITools.AddChild(parent, prefab).GetComponent<PlayerTitle>();
            instance.gameObject.SetActive(false);
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>The detail's Init, once (its icon list is made there).</summary>
    void Start()
    {
        playerDetail.Init();
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void ShowPlayerTitle(bool isShowPlayerInfo)
    {
        gameObject.SetActive(true);
        if (playerInfoObj != null) playerInfoObj.SetActive(isShowPlayerInfo);
        Refresh();
    }

    /// <summary>A click on the player's info: the detail, shown and filled.</summary>
    public void ShowPlayerDetail()
    {
        playerDetail.gameObject.SetActive(true);
        playerDetail.Show();
        playerDetail.Refresh();
    }

    public void HidePlayerTitle()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        Player p = GameManager.GetInstance().GetPlayer();
        if (p == null) return;
        Set(labName, p.name);
        Set(labLevel, p.level.ToString());
        Set(labVip, p.vipLevel.ToString());
        Set(labDiamond, Currency.ToChineseK(p.Diamond));
        Set(labGold, Currency.ToChineseK(p.gold));
        Set(labIron, Currency.ToChineseK(p.Iron));
        Set(labOil, Currency.ToChineseK(p.Oil));
        Set(labEnergy, p.Energy + "/" + p.MaxEnergy);
    }

    private static void Set(UILabel label, string text)
    {
        if (label != null) label.text = text;
    }
}
