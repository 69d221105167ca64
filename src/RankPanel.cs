/*
 * Drives the leaderboard screen. A row of toggles picks a category, and the action classes are
 * asked for that category's ranking data. Refresh builds the player's own row and a recycled
 * scrolling list of RankItem rows from whatever each controller holds when it runs. Show and
 * OnClickToggle only send requests and do not draw. Show must run before Refresh because it
 * captures the drag panel position and clip offset that Refresh passes to the wrap content. Init
 * records the scroll view's starting place so each Refresh can restore it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankPanel : BasePanel
{
    private const int PanelY = -340;
    private const int OffsetY = 0;

    /// <summary>
    /// The controller properties resolve the handler from the current player on every access. The
    /// direct casts throw on a handler of another type, while militaryRankController uses as and
    /// yields null instead.
    /// </summary>
    Player player { get { return GameManager.GetInstance().GetPlayer(); } }
    private RankController rankController
    {
        get
        {
            return (RankController)player.GetHandler(HandlerType.Rank);
        }
    }
    private ArenaController arenaController
    {
        get
        {
            return (ArenaController)player.GetHandler(HandlerType.Arena);
        }
    }
    private ClimbingController climbingController
    {
        get
        {
            return (ClimbingController)player.GetHandler(HandlerType.CLIMBING_TOWER);
        }
    }
    private GuankaController guankaController
    {
        get
        {
            return (GuankaController)player.GetHandler(HandlerType.GUANKA);
        }
    }
    private MilitaryRankController militaryRankController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
        }
    }

    private PeakArenaController peakarenaController
    {
        get
        {
            return (PeakArenaController)player.GetHandler(HandlerType.PeakArena);
        }
    }

    /// <summary>
    /// RefreshToggle reads a NewBtnMessage component on each toggle; its Id plus 4 must equal the
    /// byte value of that toggle's RankType.
    /// </summary>
    public List<UIToggle> toggleList;
    public UIGrid rankGrid;
    public UIScrollView rankScrollView;
    private UIItemListPool rankItemPool = new UIItemListPool();

    public RankType curRankType;
    public RankItem SelfRankItem;

    /// <summary>
    /// Scroll target captured by Show and reused by every Refresh; both stay zero vectors until
    /// Show runs.
    /// </summary>
    private Vector3 panelPos = new Vector3();
    private Vector2 offset = new Vector2();

    /// <summary>
    /// Recorded in Init and restored at the start of each Refresh, so each redraw begins from the
    /// recorded scroll position.
    /// </summary>
    public Vector3 orgRankScrollPos;
    public Vector2 orgRankScrollClipOffset;

    public UIGrid toggleGrid;
    public Tools_UIWrapContent UIwrap;
    public UIPanel dragPanel;
    /// <summary>
    /// Set by Init, so GetInstnce returns null until a panel has initialised, and a later panel's
    /// Init replaces it.
    /// </summary>
    private static RankPanel instance;

    public static RankPanel GetInstnce() {
        return instance;
    }

    public GameObject WWobj;
    public UIGrid refgrid;

    /// <summary>
    /// Hides WWobj and repositions refgrid for the America area and shows WWobj elsewhere; Init and
    /// Show repeat the same check.
    /// </summary>
    void Awake()
    {
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            WWobj.SetActive(false);
            refgrid.Reposition();
        }
        else
        {
            WWobj.SetActive(true);
        }
    }

    public override System.Collections.IEnumerator Init()
    {
        if (rankScrollView != null)
        {
            // Captured only when a scroll view is assigned; otherwise Refresh also skips restoring
            // it.
            orgRankScrollPos = rankScrollView.transform.localPosition;                                      
            orgRankScrollClipOffset = rankScrollView.GetComponent<UIPanel>().clipOffset;
        }
        instance = this;
        UIwrap.Init(Config.RankItem, 5);


        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            WWobj.SetActive(false);
            refgrid.Reposition();
        }
        else
        {
            WWobj.SetActive(true);
        }
        yield break;
    }

    public override System.Collections.IEnumerator Show()
    {
        // Requests data for the category already held in curRankType; arena and peak arena request
        // both the ranking and the player's own fleet.
        switch(curRankType)
        {
            case RankType.FightPower:
                RankAction.GetInstance().ApplyRankList(curRankType);
                break;
            case RankType.GuanKaStar:
                RankAction.GetInstance().ApplyRankList(curRankType);
                break;
            case RankType.Arena:
                ArenaAction.GetInstance().ApplyArenaPlayerRanking();
                ArenaAction.GetInstance().ApplySelfFleet();
                break;
			case RankType.ClibingTower:
                ClimbingAction.GetInstance().ApplyExploitRanking();
				break;
            case RankType.MilitaryRank:
                MilitaryRankAction.GetInstance().ApplyMilitaryRanking();
                break;
            case RankType.PeakArena:
                PeakArenaAction.GetInstance().ApplyArenaPlayerRanking();
                PeakArenaAction.GetInstance().ApplySelfFleet();
                break;
        }

        // Keeps the drag panel's x and z but pins y to -340 and the clip offset's y to 0. Unlike
        // GetPanelPos and GetOffset, this only stores the values and leaves the panel in place
        // until UIwrap.ReSet uses them.
        panelPos = dragPanel.transform.localPosition;
        panelPos.y = -340;
        offset = dragPanel.clipOffset;
        offset.y = 0;

        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            WWobj.SetActive(false);
            refgrid.Reposition();
        }
        else
        {
            WWobj.SetActive(true);
        }

        yield break;
    }
    public override void Refresh()
    {
        toggleGrid.Reposition();
        if (rankScrollView != null)
        {
            rankScrollView.transform.localPosition = orgRankScrollPos;                                  
            rankScrollView.GetComponent<UIPanel>().clipOffset = orgRankScrollClipOffset;                
        }

        // The self row is built anew on every call; only id, icon, level, name and category are
        // shared, and each case fills in the rest.
        RankData selfRankData = new RankData();
        selfRankData.id = (int)player.id;
        selfRankData.playerIconId = player.iconId;
        selfRankData.playerLevel = player.level;
        selfRankData.playerName = player.name;
        selfRankData.rankType = curRankType;
 
        List<RankData> list = null;
        switch (curRankType)
        {
            case RankType.FightPower:
                selfRankData.rank = rankController.selfFightPowerRank;
                selfRankData.fightPower = rankController.selfFightPower;
                selfRankData.unionName = GameManager.GetInstance().GetPlayer().unionName;

                SelfRankItem.SetItemValue(selfRankData);             
                // Each category follows the same order: set the self row, fetch that controller's
                // list, reset the wrap content to the captured scroll target, then pass the list
                // with the name of RankItem's SetItemValue, which accepts every row kind used
                // here.
                list = rankController.GetRankList(curRankType);
               
                UIwrap.ReSet(panelPos, offset);
                UIwrap.RefreshData(list, "SetItemValue");
                break;
            case RankType.GuanKaStar:
                selfRankData.rank = rankController.selfGuanKaStarRank;
                selfRankData.guankaStar = guankaController.GetGuankaStar();
                selfRankData.guankaCount = (short)guankaController.GetOpenGuankaCount();
                SelfRankItem.SetItemValue(selfRankData);

                list = rankController.GetRankList(curRankType);

                UIwrap.ReSet(panelPos, offset);
                UIwrap.RefreshData(list, "SetItemValue");
                break;
            case RankType.Arena:
                ArenaPlayerInfo selfArenaPlayerInfo = new ArenaPlayerInfo();
                selfArenaPlayerInfo.playerId = (int)player.id;
                selfArenaPlayerInfo.playerAllianceName = player.unionName;
                selfArenaPlayerInfo.playerIcon = player.iconId;
                selfArenaPlayerInfo.playerLevel = player.level;
                selfArenaPlayerInfo.playerName = player.name;
                selfArenaPlayerInfo.playerRanking = player.arenaRanking;
                selfArenaPlayerInfo.playerFightPower = (int)arenaController.GetSelfArenaShipTeamFightPower();
                SelfRankItem.SetItemValue(selfArenaPlayerInfo);

                List<ArenaPlayerInfo> list3 = arenaController.GetArenaPlayerRankingList();
                UIwrap.ReSet(panelPos, offset);
                UIwrap.RefreshData(list3, "SetItemValue");
                break;
			case RankType.ClibingTower:
                // Climbing and military self rows come straight from their controllers' stored
                // records instead of being built from the player.
                SelfRankItem.SetItemValue(climbingController.selfClimbingInfo);
                List<ClimbingPlayerInfo> list4 = climbingController.GetClimbingRankPlayerList();
                UIwrap.ReSet(panelPos, offset);
                UIwrap.RefreshData(list4, "SetItemValue");
				break;
            case RankType.MilitaryRank:
                SelfRankItem.SetItemValue(militaryRankController.rankSelfData);

                List<MilitaryPlayerData> list5 = militaryRankController.GetMilitaryPlayerRankingList();
                UIwrap.ReSet(panelPos, offset);
                UIwrap.RefreshData(list5, "SetItemValue");
                break;
            case RankType.PeakArena:
                PeakArenaPlayerInfo peakarenaselfPlayerInfo = new PeakArenaPlayerInfo();
                peakarenaselfPlayerInfo.playerId = (int)player.id;
                peakarenaselfPlayerInfo.playerAllianceName = player.unionName;
                peakarenaselfPlayerInfo.playerIcon = player.iconId;
                peakarenaselfPlayerInfo.playerLevel = player.level;
                peakarenaselfPlayerInfo.playerName = player.name;
                peakarenaselfPlayerInfo.playerRanking = player.peakArenaRanking;
                peakarenaselfPlayerInfo.playerFightPower = (int)peakarenaController.GetSelfArenaShipTeamFightPower();
                SelfRankItem.SetItemValue(peakarenaselfPlayerInfo); 

                List<PeakArenaPlayerInfo> list6 = peakarenaController.GetArenaPlayerRankingList();
                UIwrap.ReSet(panelPos, offset);
                UIwrap.RefreshData(list6, "SetItemValue");
                break;
        }

        if (rankGrid != null)
        {
            rankGrid.Reposition();
        }


        // Runs last so the toggles match curRankType, which also undoes a click on a locked
        // category.
        RefreshToggle();
    }

    //执行toggle事件
    public void OnClickToggle(int id)
    {
        // Maps a toggle id to a category by adding 4 and casting through byte, the same mapping
        // RefreshToggle uses; toggle id 0 selects the category whose value is 4. Clearing
        // isArenaRanking first means only an unlocked peak arena choice leaves it true.
        peakarenaController.isArenaRanking = false;
        RankType type = (RankType)((byte)(id + 4));

        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);

        switch (type)
        {
            case RankType.FightPower:
                curRankType = type;
                RankAction.GetInstance().ApplyRankList(curRankType);
                break;
            case RankType.GuanKaStar:
                curRankType = type;
                RankAction.GetInstance().ApplyRankList(curRankType);
                break;
            case RankType.Arena:
                ConstructionOpenInfo ArenaResetInfo = ConstructionPool.GetOpenInfo(4);
                // With an unlock level of 20, a level 19 player gets the notice and a level 20
                // player passes. On failure curRankType is unchanged, and Refresh redraws the
                // current category and resets the toggles. On success this method only sends
                // requests and does not redraw.
                if (ArenaResetInfo.lv <= GameManager.GetInstance().GetPlayer().level)
                {
                    ArenaAction.GetInstance().ApplyArenaPlayerRanking();
                    ArenaAction.GetInstance().ApplySelfFleet();
                    curRankType = type;
                }
                else
                {
                    TipManager.GetInstance().ShowFloatTip(ArenaResetInfo.notice);
                    Refresh();
                }
                break;
			case RankType.ClibingTower:
                ConstructionOpenInfo climbingTowerInfo = ConstructionPool.GetOpenInfo(20);
                if (climbingTowerInfo.lv <= GameManager.GetInstance().GetPlayer().level)
                {
                    ClimbingAction.GetInstance().ApplyExploitRanking();
				    curRankType = type;
                }
                else
                {
                    TipManager.GetInstance().ShowFloatTip(climbingTowerInfo.notice);
                    Refresh();
                }
				break;
            case RankType.MilitaryRank:
                ConstructionOpenInfo militaryRankInfo = ConstructionPool.GetOpenInfo(21);
                if (militaryRankInfo.lv <= GameManager.GetInstance().GetPlayer().level)
                {
                    // Military ranking is requested through the controller here, while Show uses
                    // MilitaryRankAction.
                    militaryRankController.ApplyMilitaryRanking();
                    curRankType = type;
                }
                else
                {
                    TipManager.GetInstance().ShowFloatTip(militaryRankInfo.notice);
                    Refresh();
                }
                break;
            case RankType.PeakArena:
                ConstructionOpenInfo peakarenaResetInfo = ConstructionPool.GetOpenInfo(34);
                if (peakarenaResetInfo.lv <= GameManager.GetInstance().GetPlayer().level)
                {
                    peakarenaController.isArenaRanking = true;
                    PeakArenaAction.GetInstance().ApplyArenaPlayerRanking();
                    PeakArenaAction.GetInstance().ApplySelfFleet();
                    curRankType = type;
                }
                else
                {
                    TipManager.GetInstance().ShowFloatTip(peakarenaResetInfo.notice);
                    Refresh();
                }
                break;
        }
    }

    //刷新toggle的选中状态
    void RefreshToggle()
    {
        // Turns on every toggle whose id maps to curRankType and turns off the rest.
        for (int i = 0; i < toggleList.Count; i++)
        {
            if (toggleList[i].GetComponent<NewBtnMessage>().Id + 4 == (byte)curRankType)
            {
                toggleList[i].value =  true;
            }
            else
            {
                toggleList[i].value = false;
            }
        }
    }

    /// <summary>
    /// Unlike the capture in Show, this writes the pinned y of -340 back to the drag panel before
    /// returning it.
    /// </summary>
    public Vector3 GetPanelPos() 
    {
        Vector3 pos = dragPanel.transform.localPosition;
        pos.y = -340;
        dragPanel.transform.localPosition = pos;
        
        return pos;
    }
    /// <summary>
    /// Also writes the clip offset, with y set to 0, back to the panel before returning it.
    /// </summary>
    public Vector2 GetOffset()
    {
        Vector2 pos = dragPanel.clipOffset;
        pos.y = 0;
        dragPanel.clipOffset = pos;

        return pos;
    }

    /// <summary>
    /// Copies at most the first 10 entries into a new list: 3 entries give 3, and 25 give the first
    /// 10. A null list throws on Count.
    /// </summary>
    public List<RankData> GetList(List<RankData> list)
    {
        List<RankData> retList = new List<RankData>();
        for (int i = 0; i < 10; i++)
        {
            if (i < list.Count)
            {
                retList.Add(list[i]);
            }
        }

        return retList;
    }
}
