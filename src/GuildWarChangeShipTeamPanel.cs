/*
 * Shows the guild-war team editor, whose lists the drag-drop handler edits. It has five indexed
 * slots for the fight ship list and a grid of ships outside that team, six per page. Refresh pads
 * the shared fight list to five entries and redraws both grids. Paging changes only the local page
 * number and then redraws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildWarChangeShipTeamPanel : BasePanel {

    public UILabel shipCountLabel;
    public UIGrid teamGrid;

    public UIGrid myShipGrid;
    
    int page = 0;

    UIItemListPool teamItemListPool = new UIItemListPool();
    UIItemListPool myShipItemListPool = new UIItemListPool();

    GuildController guildController
    {
        get
        {
            return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild);
        }
    }

    GuildWarManager guildWarManager
    {
        get
        {
            return guildController.guildWarManager;
        }
    }

    public override IEnumerator Init()
    {
        // Slot indexes 0 to 4 must match positions in the fight ship list, because drops write to
        // the list by these indexes.
        teamItemListPool.Init(Config.GuildWarChangeShipItem, 5, teamGrid.gameObject);

        for (int i = 0; i < teamItemListPool.GetItemList().Count; i++)
        {
            teamItemListPool.GetItemList()[i].GetComponent<GuildWarChangeShipItem>().SetIndex(i);
        }

        myShipItemListPool.Init(Config.GuildWarChangeMyShipItem, 6, myShipGrid.gameObject);

       
        page = 0;
        


        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();

        // With no spare ships MaxPage is 0, so the page clamps to 0 and the label reads 1/1.
        page = Mathf.Clamp(page, 0, Mathf.Max(0, MaxPage() - 1));
        shipCountLabel.text = Config.ConfigString[815] + "(" + (page + 1) + "/" + Mathf.Max(MaxPage(), 1) + ")";

        if(guildWarManager.myGuildWarTeam != null)
        {
            List<AbsWarship> shipList = guildWarManager.myGuildWarTeam.fightShipList;
            // The padding writes nulls into the manager's own list, so empty slots exist as null
            // entries that later Contains checks see.
            if( shipList.Count < 5)
            {
                for(int i = shipList.Count; i < 5; i++)
                {
                    shipList.Add(null);
                }
            }
            teamItemListPool.Refresh(shipList, "SetItem", "SetItemNull");
            teamGrid.Reposition();
        }

        List<AbsWarship> myShipList = GetMyShipListByPage();

        myShipItemListPool.Refresh(myShipList, "SetItem");
        myShipGrid.Reposition();
        
    }

    

    public override IEnumerator Show()
    {
        page = 0;
        yield break;
    }

    public void PrePage()
    {
        if(page > 0)
        {
            page = page - 1;
            Refresh();
        }
    }

    public void NextPage()
    {
        if(page < MaxPage()-1)
        {
            page = page + 1;
            Refresh();
        }
    }

    public List<AbsWarship> GetMyShipListByPage()
    {
        List<AbsWarship> shipListByPage = new List<AbsWarship>();
        
        List<AbsWarship> myShipList = guildWarManager.GetNoTeamShip();

        // Page 1 takes indexes 6 through 11 and stops early at the end of the list.
        for(int i = page*6; (i < ((page + 1) * 6) && i < myShipList.Count); i++)
        {
            shipListByPage.Add(myShipList[i]);
        }


        return shipListByPage;
    }

    int MaxPage()
    {
        List<AbsWarship> myShipList = guildWarManager.GetNoTeamShip();
        // Rounds up: 13 spare ships give 2, then 3 pages.
        int maxPage =(int)myShipList.Count/6;
        if(myShipList.Count % 6 > 0)
        {
            maxPage++;
        }
        return maxPage;
    }


}
