/*
 * Controls the guild technology area. Its two windows are a technology list and a contribution
 * list, each filled from a `UIItemListPool` sized in `init` to the guild's current list counts.
 * `Refresh` updates the resource labels and today's contribution, but redraws only the list whose
 * window is active in the hierarchy. The two `Show` methods switch the active window and then
 * refresh. `TechnologyItem` reaches this group through the static instance to switch to the
 * contribution view.
 */
using UnityEngine;

public class TechnologyGroup : MonoBehaviour
{
    public enum tecType
    {
        technology = 1,//科技
        contribution = 2,//贡献
    }

    public GameObject ConWin;
    public GameObject TecWin;
    public UIGrid conGrid; 
	public UIGrid tecGrid;
    public UILabel label_point;
    public UILabel labIron;
    public UILabel labOil;
    public UILabel labGold;
    public UILabel labPart;
    public UILabel labColor;
    private static TechnologyGroup instance;

    /// <summary>
    /// The pools get their row counts once, in `init`.
    /// </summary>
    private UIItemListPool tecItemList = new UIItemListPool();
    private UIItemListPool conItemList = new UIItemListPool();

    private tecType pType = tecType.technology;
    
    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public static TechnologyGroup GetInstance()
    {
        return instance;
    }

    public void Refresh() 
    {
        RefreshResource();
        // Redrawing only the visible list means the hidden one is rebuilt when its `Show` method
        // activates it.
        if (TecWin.activeInHierarchy)
            tecItemList.Refresh(guildController.MyGuild.GetTecList(), "SetItemValue", string.Empty);
        if (ConWin.activeInHierarchy)
            conItemList.Refresh(guildController.MyGuild.GetConData(), "SetItemValue", string.Empty);
        label_point.text = guildController.Today_Contrbution.ToString();
    }

    public void init()
    {
        instance = this;
        tecItemList.Init(Config.TechnologyItem, guildController.MyGuild.GetTecList().Count,tecGrid.gameObject);
        conItemList.Init(Config.ContributionItem, guildController.MyGuild.GetConData().Count, conGrid.gameObject);
    }

    public void ShowTechnology()
    {
		TecWin.SetActive(true);
		ConWin.SetActive(false);
		Refresh();
    }

    public void ShowContribution()
    {
		TecWin.SetActive(false);
        ConWin.SetActive(true);
		Refresh();
    }

    public void Return()
    {
        this.gameObject.SetActive(false);
    }

    public void RefreshResource()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        // All five resource labels are written only when `labIron` is assigned.
        if (labIron != null)
        {
            labIron.text =  Currency.ToChineseK(player.Iron);
            labColor.text =  Currency.ToChineseK(player.ColorMetal);
            labOil.text =  Currency.ToChineseK(player.Oil);
            labPart.text =  Currency.ToChineseK(player.PartsSpare);
            labGold.text =  Currency.ToChineseK(player.gold);
        }
    }
}
