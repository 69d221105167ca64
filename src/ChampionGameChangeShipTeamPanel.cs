/*
 * Team-editing panel with five team slots and a list of the player's ships that are not on the
 * team, shown six per page. Refresh pads the team list to five entries so that every slot has an
 * entry, fills the team pool, then fills the ship pool with the current page from GetNoTeamShip.
 * PrePage and NextPage stay within the page range and redraw the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChampionGameChangeShipTeamPanel : BasePanel
{
    public UILabel shipCountLabel;
    public UIGrid teamGrid;
    public UIGrid myShipGrid;
    private UIItemListPool teamItemListPool = new UIItemListPool();
    private UIItemListPool myShipItemListPool = new UIItemListPool();
    private int page;

    public override IEnumerator Init()
    {
        // Team slots get fixed indices 0 to 4, matching positions in fightShipList; the drag-drop
        // handler uses these indices to edit the list.
        teamItemListPool.Init(Config.ChampionGameChangeShipItem, 5, teamGrid.gameObject);
        for (int i = 0; i < teamItemListPool.GetItemList().Count; i++ )
        {
            teamItemListPool.GetItemList()[i].GetComponent<ChampionGameChangeShipItem>().SetIndex(i);
        }
        myShipItemListPool.Init(Config.ChampionGameChangeMyShipItem, 6, myShipGrid.gameObject);
        page = 0;
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();

        // The page total shown is at least 1, so an empty ship list reads (1/1).
        shipCountLabel.text = Config.ConfigString[815] + "(" + (page+1) + "/" + Mathf.Max(MaxPage(), 1) + ")";
        if (championGameController.myChampionGameTeam != null)
        {
            List<AbsWarship> shiplist = championGameController.myChampionGameTeam.fightShipList;
            
            // Padding writes nulls into the controller's shared list, so drag-drop later sees five
            // entries, with null in each empty slot.
            if (shiplist.Count < 5)
            {
                for(int i =  shiplist.Count;i<5;i++)
                {
                    shiplist.Add(null);
                }
            }
            teamItemListPool.Refresh(shiplist, "SetItem", "SetItemNull");
            teamGrid.Reposition();
        }

        List<AbsWarship> nojoinShiplist = GetMyShipListByPage();
        myShipItemListPool.Refresh(nojoinShiplist, "SetItem", string.Empty);
        myShipGrid.Reposition();
    }

    public override IEnumerator Show()
    {
        page = 0;
        yield break;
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
    public List<AbsWarship> GetMyShipListByPage()
    {
        List<AbsWarship> list = new List<AbsWarship>();

        List<AbsWarship> noteamlist = championGameController.GetNoTeamShip();
        // Page p covers indices 6p to 6p+5, clipped to the list; with 14 ships, page 2 yields
        // indices 12 and 13.
        for (int i = page * 6; i < (page + 1) * 6 && i < noteamlist.Count; i++)
        {
            list.Add(noteamlist[i]);
        }
        

        return list;
    }

    private int MaxPage()
    {
        List<AbsWarship> noteamlist = championGameController.GetNoTeamShip();
        // Ceiling division: 14 ships give 2 + 1 = 3 pages, and 0 ships give 0 pages.
        int overpageCount = noteamlist.Count / 6;
        if (noteamlist.Count % 6 > 0)
        {
            overpageCount++;
        }
        return overpageCount;
    }
    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }

}
