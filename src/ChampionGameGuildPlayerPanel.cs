/*
 * Paged list of curGuild's members, seven per page, filled from GetPlayerListByPage. The page
 * resets to 0 on Show, and the label shows page + 1 over the page count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChampionGameGuildPlayerPanel : BasePanel
{
    public const int PageItemCount = 7;
    public UILabel titleLabel;
    public UIGrid grid;
    public UILabel pageLabel;
    private UIItemListPool itemListPool = new UIItemListPool();
    private int page;

    public override IEnumerator Init()
    {
        itemListPool.Init(Config.ChampionGameGuildPlayerItem, PageItemCount, grid.gameObject);
        yield break;
    }


    public override IEnumerator Show()
    {
        page = 0;
        yield break;
    }
    public override void Refresh()
    {
        base.Refresh();
        ChampionGameGuild guild = championGameController.curGuild;
        titleLabel.text = guild.name;
        // GetPlayerListByPage uses its own page length of 7, which has to match PageItemCount and
        // the 7 in MaxPage.
        List<ChampionGamePlayer> curlist = guild.GetPlayerListByPage(page);
        itemListPool.Refresh(curlist, "SetItem", string.Empty);
        pageLabel.text = (page + 1) + "/" + MaxPage();
    }

    public void PrePage()
    {
        if (page > 0)
        {
            page--;
            Refresh();
        }
    }
    public void NextPage()
    {
        if (page < MaxPage() - 1)
        {
            page++;
            Refresh();
        }
    }
    private int MaxPage()
    {
        int tMaxPage = 0;
        // Ceiling division: 15 members give 2 + 1 = 3 pages, while an empty guild gives 0 pages
        // and a label of 1/0.
        tMaxPage = championGameController.curGuild.playerList.Count / 7;
        if (championGameController.curGuild.playerList.Count % 7 > 0)
        {
            tMaxPage++;
        }
        return tMaxPage;

    }
    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }
}
