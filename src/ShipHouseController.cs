/*
 * Keeps the player's fleet rosters and ship-house screen state. This covers six teams of five
 * slots each, the selected ship and captain, queues of unit level-ups, and fight-property
 * snapshots taken when a ship changes. Init builds empty rosters and, outside demo mode, starts a
 * coroutine that waits for the warship handler and then calls ShipHouseAction.ApplyShips. Many
 * queries (cost, flagship, slot lookup, red-point checks) act on shipTeamPosList, which points at
 * whichever team SetCurShipTeamList or the two-argument GetShipTeamPos chose last, so callers pick
 * a team first. The Show coroutines open a panel, wait for it to finish showing, then set its
 * state and refresh it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ShipHouseController : IHandler
{
    #region Property
    public const int TeamList_Count = 5;

    /// <summary>
    /// Number of slots Init creates in each team, with pos values 0 to 4, and the limit CheckTeam
    /// compares the war team's filled slots against.
    /// </summary>
    public const int ShipTeamPosCount = 5;
    #endregion

    #region Private
    /// <summary>
    /// Set only by Init; CheckSailorOpen reads its level, so that check needs Init to have run.
    /// </summary>
    Player player;
    #endregion

    #region Public
    /// <summary>
    /// Init fills this with six teams whose list index equals their TeamId (0 to 5); index 1
    /// becomes both the war team and the selected team.
    /// </summary>
    public List<ShipTeamList> All_Ship_TeamList = new List<ShipTeamList>();
    /// <summary>
    /// Holds a reference to one team's TeamList, not a copy, so ChangeShip and SetMainShip edit
    /// that team directly. Until a team is chosen it is the empty list created here, so GetCost
    /// returns 0 and one-argument GetShipTeamPos throws.
    /// </summary>
    public List<ShipTeamPos> shipTeamPosList = new List<ShipTeamPos>();
    public List<SailorAutoUpgradeData> sailorAutoUpgradeDataList = new List<SailorAutoUpgradeData>();
    /// <summary>
    /// Set to true at the start of Init, before the ship request coroutine finishes, so IsEnd
    /// reports ready without waiting for ship data.
    /// </summary>
    public bool isInitFinish = false;
    
    /// <summary>
    /// After Init this and WarShipTeam point at the same object, All_Ship_TeamList[1], so a change
    /// through one shows through the other until one is reassigned.
    /// </summary>
    public ShipTeamList SelectShipTeam;
    public ShipTeamList WarShipTeam;

    /// <summary>
    /// Capacities for the two level-up queues. RemoveRuningTime promotes a waiting entry only while
    /// RuningTimeList.Count is at most RuningCount, and IsHaveUnitLevelUpRuning compares both list
    /// counts against these.
    /// </summary>
    public int RuningCount = 0;
    public int WaitingCount = 0;
    /// <summary>
    /// Entries are matched by their id and type pair. AddRuningUnit and AddWaitingUnit skip
    /// duplicates, but StartLevelUp and RemoveRuningTime append without checking.
    /// </summary>
    public List<UnitTimeCountData> RuningTimeList = new List<UnitTimeCountData>();
    public List<UnitTimeCountData> WaitingTimeList = new List<UnitTimeCountData>();

    // 选中的战舰
    public AbsWarship curSelectShip;
    /// <summary>
    /// Set together with curSelectShip by SetCurShip and ShowCaptianDetail, from the ship's captain
    /// at that moment.
    /// </summary>
    public Officer curCaptain;

    //战舰属性
    public bool IsChangeProperty = false;
    /// <summary>
    /// ShipPropertyChange sets both snapshots for any ship it is given, but sets IsChangeProperty
    /// and ChangeSource only for curSelectShip. So the snapshots can describe a different ship than
    /// the one the flag refers to.
    /// </summary>
    public FightProperty Old_FightProperty;
    public FightProperty Now_FightProperty;
    public PropertyChangeSource ChangeSource;
    
    public Officer compareCaptain;

    public BackpackData destoryBackpackData;
    public List<BackpackData> DestroyItemList = new List<BackpackData>();
    public List<Currency> DestroyCurrencyList = new List<Currency>();
    public bool Play_Ani_LevelUp;

    public AbsWarship tmpShip;
    #endregion

    private Dictionary<int, List<UnitTimeCountData>> Dic_Runing = new Dictionary<int, List<UnitTimeCountData>>();

    /// <summary>
    /// This and the private handler properties below fetch the handler from the current player on
    /// every access, so they follow the player GameManager holds now; the as cast gives null when
    /// the registered handler has another type.
    /// </summary>
    public CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.CURRENCY) as CurrencyController;
        }
    }

    #region interface
    /// <summary>
    /// Reports ShipHouse as this handler's type.
    /// </summary>
    public HandlerType GetHanderType()
    {
        return HandlerType.ShipHouse;
    }

    /// <summary>
    /// Calling this again clears every team and rebuilds it empty, which drops all slot assignments
    /// and resets WarShipTeam and SelectShipTeam to team 1. In demo mode no ship data is requested.
    /// </summary>
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        isInitFinish = true;

        All_Ship_TeamList.Clear();
        // Six teams, indexes 0 to 5, each with ShipTeamPosCount empty slots whose pos runs 0 to 4.
        for (int j = 0; j < 6; ++j)
        {
            ShipTeamList oship = new ShipTeamList();
            for (byte i = 0; i < ShipTeamPosCount; ++i)
            {
                ShipTeamPos stp = new ShipTeamPos();
                stp.pos = i;
                oship.TeamList.Add(stp);
            }
            
            oship.TeamId = j;
            All_Ship_TeamList.Add(oship);
        }

        WarShipTeam = All_Ship_TeamList[1];
        SelectShipTeam = All_Ship_TeamList[1];
        if (!GameManager.GetInstance().IsDemo)
            GameManager.GetInstance().StartCoroutine(InitEnumerator());
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }
    #endregion

    #region mothed

    private PlotController plotController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.PLOT) as PlotController;
        }
    }

    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.WARSHIP) as WarshipController;
        }
    }

    private ShipBluePrintsController shipBluePrintsController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.ShipBluePrints) as ShipBluePrintsController;
        }
    }

    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.Officer) as OfficerHandler;
        }
    }

    private SchoolHandler schoolController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.School) as SchoolHandler;
        }
    }

    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.Sailor) as SailorController;
        }
    }
    #region share


    /// <summary>
    /// Returns the player's non-NPC ships from GetWarshipList(true) that sit in no slot of any of
    /// the six teams, compared by reference. A ship in slot 2 of team 3 is left out even when team
    /// 3 is not the current team. The inner loops keep scanning after a match, so each ship costs a
    /// pass over all 30 slots.
    /// </summary>
    public List<AbsWarship> GetShipOnFree()
    {
        List<AbsWarship> retList = new List<AbsWarship>();
        List<AbsWarship> retlist = warshipController.GetWarshipList(true);

        foreach (AbsWarship ship in retlist)
        {
            var inTeamState = false;
            for (var i = 0; i < All_Ship_TeamList.Count; i++)
            {
                for (var j = 0; j < All_Ship_TeamList[i].TeamList.Count; j++)
                {
                    AbsWarship oship = All_Ship_TeamList[i].TeamList[j].ship;
                    if (oship == null)
                        continue;

                    if (oship == ship)
                    {
                        inTeamState = true;
                    }
                }
            }

            if (!inTeamState
                && !ship.isNPC)
            {
                retList.Add(ship);
            }
        }

        return retList;
    }

    /// <summary>
    /// Team_Index must be 0 to 5. Out-of-range indexes throw ArgumentOutOfRangeException from the
    /// list indexer.
    /// </summary>
    public void SetCurShipTeamList(int Team_Index)
    {
        shipTeamPosList = All_Ship_TeamList[Team_Index].TeamList;
    }

    /// <summary>
    /// Counts filled slots of WarShipTeam, not of shipTeamPosList. For example, slots [A, null, B,
    /// null, null] give 2.
    /// </summary>
    public int GetWarShipNum()
    {
        int Current = 0;
        for (int i = 0; i < WarShipTeam.TeamList.Count; ++i)
        {
            var oShip = WarShipTeam.TeamList[i].ship;
            if (oShip == null)
                continue;

            Current += 1;
        }

        return Current;
    }

    /// <summary>
    /// Indexes the current team; throws before a team is chosen or for an index outside 0 to 4.
    /// </summary>
    public ShipTeamPos GetShipTeamPos(int index)
    {
        return shipTeamPosList[index];
    }

    /// <summary>
    /// Also switches shipTeamPosList to this team as a side effect, so later one-argument lookups,
    /// GetCost and SetMainShip act on it.
    /// </summary>
    public ShipTeamPos GetShipTeamPos(int Team_Index, int index)
    {
        shipTeamPosList = All_Ship_TeamList[Team_Index].TeamList;
        return shipTeamPosList[index];
    }

    /// <summary>
    /// Clears isMainShip on every slot of the current team, then sets it on each slot whose ship id
    /// matches. Every occupied ship gets SetFlagShip with its slot's flag so the ship objects stay
    /// in step. An id not in the team leaves no flagship, and empty slots only get their flag
    /// cleared.
    /// </summary>
    public void SetMainShip(int id)
    {
        foreach (ShipTeamPos stp in shipTeamPosList)
        {
            stp.isMainShip = false;
            if (stp.ship == null)
                continue;

            if (stp.ship.id == id)
            {
                stp.isMainShip = true;
            }

            stp.ship.SetFlagShip(stp.isMainShip);
        }
    }

    /// <summary>
    /// Sums needCostValue over the occupied slots of the current team. Ships costing 12 and 8 give
    /// 20, and an empty team gives 0.
    /// </summary>
    public int GetCost()
    {
        int cost = 0;
        foreach (ShipTeamPos stp in shipTeamPosList)
        {
            if (stp.ship == null)
                continue;

            cost += stp.ship.warshipInfo.needCostValue;
        }
        return cost;
    }


    #endregion

    /// <summary>
    /// Yielding a plain number from a Unity coroutine resumes on the next frame, so this polls the
    /// warship handler once per frame rather than waiting 10 units of time. Ship data is requested
    /// only after the warships are ready.
    /// </summary>
    public IEnumerator InitEnumerator()
    {
        while (!warshipController.IsEnd())
        {
            yield return 10;
        }

        ShipHouseAction.GetInstance().ApplyShips();
    }

    /// <summary>
    /// Searches only the current team; returns null when no slot holds a ship with that id.
    /// </summary>
    public ShipTeamPos GetShipTeamPosByShipId(int id)
    {
        foreach (ShipTeamPos stp in shipTeamPosList)
        {
            if (stp.ship != null && stp.ship.id == id)
                return stp;
        }
        return null;
    }

    /// <summary>
    /// SetCurShip runs before the panel is shown, so it loads the ship model only if a
    /// ShipHousePanel or WarshipReformPanel is already the current panel.
    /// </summary>
    public void ToViewShip(int id)
    {
        AbsWarship ship = warshipController.GetWarship(id);
        SetCurShip(ship);
        PanelManager.GetInstance().ShowPanel(Config.ShipHouse, false, false);
    }

    /// <summary>
    /// Selecting null or the already-selected ship does nothing, so reselecting does not reload the
    /// model or reset its position. Ship and captain are stored whatever panel is open. The model
    /// is loaded only on the ship-house or reform panel, and the reform panel also shows its soul
    /// subpanel and requests the reform success point for the new ship.
    /// </summary>
    public void SetCurShip(AbsWarship ship, bool ResetPos = true)
    {
        if (ship == null || curSelectShip == ship)
            return;


        curSelectShip = ship;
        curCaptain = ship.GetCaptain();
        if (!(PanelManager.GetInstance().GetCurrentPanel() is ShipHousePanel)
            && !(PanelManager.GetInstance().GetCurrentPanel() is WarshipReformPanel))
            return;

        GameManager.GetInstance().StartCoroutine(ShipObject.GetInstance().SetShipObj(curSelectShip, ResetPos));
        if (PanelManager.GetInstance().GetCurrentPanel() is WarshipReformPanel)
        {
            WarshipReformPanel panel = PanelManager.GetInstance().GetCurrentPanel() as WarshipReformPanel;
            panel.warShipSoulPanel.Show();

            ShipHouseAction.GetInstance().ApplyWarshipReformSucessPoint((ushort)curSelectShip.id);
        }
    }

    /// <summary>
    /// When the guide check passes, waits for the ship-house panel's show coroutine before calling
    /// ShipRefitOnClick on ShipHousePanel.instance. Otherwise it only shows a tip by id.
    /// </summary>
    public IEnumerator ShowShipRefit()
    {
        GuideController guideController = GameManager.GetInstance().GetPlayer().GetHandler(global::HandlerType.GUIDE) as GuideController;
        bool IsOpenUnit = guideController.CheckUnitOpen();
        if(IsOpenUnit)
        {
            yield return PanelManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
            ShipHousePanel.instance.ShipRefitOnClick();
        }
        else
        {
            TipManager.GetInstance().ShowTip(40014);
        }
    }

    /// <summary>
    /// State is set after the panel has finished showing and before the refresh, so the refresh
    /// draws the House view.
    /// </summary>
    public IEnumerator ShowShipHouse()
    {
        yield return
            PanelManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
        

        ShipHousePanel.instance.state = ShipHousePanel.ShipHouseState.House;

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Same order as ShowShipHouse, ending in the Team view.
    /// </summary>
    public IEnumerator ShowShipTeam()
    {
        yield return
            PanelManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
        
        ShipHousePanel.instance.state = ShipHousePanel.ShipHouseState.Team;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Issues the three school requests and sets manageOfficer to Sailor before opening the manage
    /// panel. Once it is shown, every filter toggle is turned on and the panel refreshed so the
    /// list holds all sailors. The first list item is then clicked, which requires at least one
    /// item.
    /// </summary>
    public IEnumerator ShowSailorLvUp()
    {
        //船员升级
        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();

        schoolController.manageOfficer = OfficialPosition.Sailor;
        yield return
            PanelManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.ManagCaptainSailorPanel, false, false));
        ManagCaptainSailorPanel panel = PanelManager.GetInstance().GetPanel(Config.ManagCaptainSailorPanel) as ManagCaptainSailorPanel;
        if (panel != null)
        {
            panel.manageSailorsGroup.toggleA.value = true;
            panel.manageSailorsGroup.toggleB.value = true;
            panel.manageSailorsGroup.toggleC.value = true;
            panel.manageSailorsGroup.toggleD.value = true;
            panel.manageSailorsGroup.toggleS.value = true;
            panel.manageSailorsGroup.toggleGunner.value = true;
            panel.manageSailorsGroup.toggleSeaman.value = true;
            PanelManager.GetInstance().RefrushCurrentPanel();
            panel.manageSailorsGroup.sailorItemList[0].OnClick();
        }
    }

    /// <summary>
    /// Same preparation and filtering as ShowSailorLvUp, but opens the detail view instead of
    /// clicking an item.
    /// </summary>
    public IEnumerator ShowSailorDetail()
    {
        //船员详情
        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();

        schoolController.manageOfficer = OfficialPosition.Sailor;

        yield return
            PanelManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.ManagCaptainSailorPanel, false, false));
        ManagCaptainSailorPanel panel = PanelManager.GetInstance().GetPanel(Config.ManagCaptainSailorPanel) as ManagCaptainSailorPanel;
        if (panel != null)
        {
            panel.manageSailorsGroup.toggleA.value = true;
            panel.manageSailorsGroup.toggleB.value = true;
            panel.manageSailorsGroup.toggleC.value = true;
            panel.manageSailorsGroup.toggleD.value = true;
            panel.manageSailorsGroup.toggleS.value = true;
            panel.manageSailorsGroup.toggleGunner.value = true;
            panel.manageSailorsGroup.toggleSeaman.value = true;
            PanelManager.GetInstance().RefrushCurrentPanel();
            panel.ShowSailorDetials();
        }
    }

    /// <summary>
    /// Issues the same three school requests but leaves manageOfficer unchanged, then opens
    /// SchoolPanel on its sailor view after it has finished showing.
    /// </summary>
    public IEnumerator ShowRecruitSailor()
    {
        //招聘船员
        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();

        yield return
            PanelManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false, false));

        SchoolPanel schoolPanel = SchoolPanel.GetInstance();
        schoolPanel.OnCheckSailors();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// The loop does not break, so the last matching ship wins. With no captain given, that is the
    /// last ship that has any captain; otherwise it is the ship commanded by the given officer. If
    /// nothing matches, the earlier selection stays. The captain tab is switched on only after the
    /// panel has shown.
    /// </summary>
    public IEnumerator ShowCaptianDetail(AbsWarship ship = null, Officer captain = null)
    {
        for (int i = 0; i < warshipController.GetWarshipList(true).Count; i++)
        {
            AbsWarship t_ship = warshipController.GetWarshipList(true)[i];
            if (captain == null)
            {
                if (t_ship.GetCaptain() != null)
                {
                    //战舰Id赋值
                    curSelectShip = t_ship;
                    curCaptain = t_ship.GetCaptain();
                }
            }
            else
            {
                if (t_ship.GetCaptain() == captain)
                {
                    //战舰Id赋值
                    curSelectShip = t_ship;
                    curCaptain = t_ship.GetCaptain();
                }
            }
        }
        yield return
            PanelManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
        
        ShipHousePanel.instance.toggleCaptain.value = true;
        ShipHousePanel.instance.OnCheckToggle();
        ShipHousePanel.instance.SwitchCaptain();
    }

    /// <summary>
    /// 获取下一级单位的信息.
    /// </summary>
    /// <param name="unit">被进行判断的单位</param>
    /// <returns>下一级信息，无下一级时返回NULL</returns>
    public UnitInfo GetNextInfo(UnitDecorator unit)
    {
        // 获取nextLv，判断lv
        int nextLevelId = unit.GetUnitInfo().nextLevelId;
        // The limit is the ship's maxLevel, not a limit of the unit. A unit at lv 10 on a ship
        // whose maxLevel is 10 gives null, while lv 9 gives the info for nextLevelId.
        if (unit.GetUnitInfo().lv >= unit.GetWarShip().warshipInfo.maxLevel)
        {
            return null;
        }

        return UnitPool.GetUnitInfo(nextLevelId);
    }

    /// <summary>
    /// Adds unitData only when no entry has the same id and type; the scan continues past a match,
    /// which does not change the result.
    /// </summary>
    public void AddRuningUnit(UnitTimeCountData unitData)
    {
        bool isExit = false;
        for (int i = 0; i < RuningTimeList.Count; i++)
        {
            if (RuningTimeList[i].id == unitData.id
                && RuningTimeList[i].type == unitData.type)
            {
                isExit = true;
            }
        }
        if (!isExit)
        {
            RuningTimeList.Add(unitData);
        }
    }

    /// <summary>
    /// Same duplicate rule as AddRuningUnit, applied to the waiting list.
    /// </summary>
    public void AddWaitingUnit(UnitTimeCountData unitData)
    {
        bool isExit = false;
        for (int i = 0; i < WaitingTimeList.Count; i++)
        {
            if (WaitingTimeList[i].id == unitData.id
                && WaitingTimeList[i].type == unitData.type)
            {
                isExit = true;
            }
        }
        if (!isExit)
        {
            WaitingTimeList.Add(unitData);
        }
    }

    /// <summary>
    /// NORMAL starts a level-up on the first unit whose GetType equals type, timed from the recipe
    /// for that unit at the ship's level, and appends it to the running list. UPLEVELING puts the
    /// first unit of that type into waiting. Any other state does nothing. The ship must have a
    /// unit of that type, since GetUnitNeedTime reads unit.info, and fight properties are
    /// recomputed afterwards.
    /// </summary>
    public void StartLevelUp(int shipID, UnitType type, UnitState state)
    {
        if (state == UnitState.NORMAL)
        {
            AbsWarship oWarship = warshipController.GetWarship(shipID);
            UnitDecorator oUnit = null;
            for (int i = 0; i < oWarship.GetUnitCollection().GetUnitList().Count; i++)
            {
                if (oWarship.GetUnitCollection().GetUnitList()[i].GetType() == type)
                {
                    oUnit = oWarship.GetUnitCollection().GetUnitList()[i];
                    break;
                }
            }
            oWarship.GetUnitCollection().StartLevelUp(type, GetUnitNeedTime(oUnit, oWarship.GetWarshipInfo().lv));
            UnitTimeCountData unitData = new UnitTimeCountData();
            unitData.unit = oUnit;
            RuningTimeList.Add(unitData);
            if (oWarship != null)
            {
                oWarship.ReSetFightProperty();
            }
        }
        else if (state == UnitState.UPLEVELING)
        {
            AbsWarship oWarship1 = warshipController.GetWarship(shipID);
            oWarship1.GetUnitCollection().StartWaiting(type);
            UnitTimeCountData unitData = new UnitTimeCountData();
            unitData.unit = oWarship1.GetUnitCollection().GetUnitListByType(type)[0];
            WaitingTimeList.Add(unitData);
            if (oWarship1 != null)
            {
                oWarship1.ReSetFightProperty();
            }
        }
    }

    /// <summary>
    /// Finishes the running entry (shipID, type) and promotes the waiting entry (shipID2, type2),
    /// starting its level-up for time. It acts only while the running list is at or below
    /// RuningCount. For example, with RuningCount 2, running [A, B] and waiting [C], finishing A
    /// gives running [B, C] and waiting []. If several entries match, the last one is taken.
    /// </summary>
    public void RemoveRuningTime(int shipID, UnitType type, int shipID2, UnitType type2, int time)
    {
        //list 中的多个相同元素问题
        UnitTimeCountData timeData = null;
        UnitTimeCountData timeData2 = null;
        for (int i = 0; i < RuningTimeList.Count;i++)
        {
            if (RuningTimeList[i].id == shipID
                && RuningTimeList[i].type == type)
            {
                timeData = RuningTimeList[i];
            }
        }
        for (int i = 0; i < WaitingTimeList.Count; i++)
        {
            if (WaitingTimeList[i].id == shipID2
                && WaitingTimeList[i].type == type2)
            {
                timeData2 = WaitingTimeList[i];
            }
        }

        // When no running entry matched, timeData is null and List.Remove just returns false; the
        // waiting entry is still promoted.
        if (RuningTimeList.Count <= RuningCount)
        {
            RuningTimeList.Remove(timeData);
            if (timeData2 != null)
            {
                RuningTimeList.Add(timeData2);
                AbsWarship oWarship = warshipController.GetWarship(timeData2.id);
                UnitDecorator oUnit2 = null;
                for (int i = 0; i < oWarship.GetUnitCollection().GetUnitList().Count; i++)
                {
                    if (oWarship.GetUnitCollection().GetUnitList()[i].GetType() == timeData2.type)
                    {
                        oUnit2 = oWarship.GetUnitCollection().GetUnitList()[i];
                        break;
                    }
                }
                if (oUnit2 != null)
                {
                    oWarship.GetUnitCollection().StartLevelUp(timeData2.type, time);
                }
                WaitingTimeList.Remove(timeData2);
            }
        }
    }

    /// <summary>
    /// timeData starts as a fresh object that is not in the list, so when nothing matches, Remove
    /// changes nothing. Only the last match is removed.
    /// </summary>
    public void RemoveWaitingTime(int shipID, UnitType type)
    {
        UnitTimeCountData timeData = new UnitTimeCountData();
        for (int i = 0; i < WaitingTimeList.Count; i++)
        {
            if (WaitingTimeList[i].id == shipID
                && WaitingTimeList[i].type == type)
            {
                timeData = WaitingTimeList[i];
            }
        }
        WaitingTimeList.Remove(timeData);
    }

    /// <summary>
    /// Returns units of the running entries first, then the waiting ones, skipping entries whose
    /// ship id no longer resolves to a warship.
    /// </summary>
    public List<UnitDecorator> GetAllUnit()
    {
        List<UnitDecorator> unitDList = new List<UnitDecorator>();
        for (int i = 0; i < RuningTimeList.Count;i++ )
        {
            AbsWarship oWarship = warshipController.GetWarship(RuningTimeList[i].id);
            if(oWarship != null)
            {
                UnitDecorator oUnit = RuningTimeList[i].unit;
                unitDList.Add(oUnit);
            }
        }

        for (int i = 0; i < WaitingTimeList.Count; i++)
        {
            AbsWarship oWarship = warshipController.GetWarship(WaitingTimeList[i].id);
            if (oWarship != null)
            {
                UnitDecorator oUnit = WaitingTimeList[i].unit;
                unitDList.Add(oUnit);
            }
        }
        return unitDList;
    }

    /// <summary>
    /// restPercent is the missing share of durability. At 300 of 1200 it is 0.75, so a base cost of
    /// 1000 gold becomes 750, with the int cast truncating fractions. A fully repaired ship costs
    /// 0. A currency type not named in the switch still adds a default Currency to the result.
    /// </summary>
    public List<Currency> GetRepairCurrency(AbsWarship ship)
    {
        float restPercent = 1 - ((float)ship.GetDurability() / (float)ship.GetWarshipInfo().durability);
        List<Currency> list = ship.GetWarshipInfo().RepairNeedCurrencyList;
        List<Currency> retCurrList = new List<Currency>();
        //修理需要的货币列表计算
        foreach (Currency currency in list)
        {
            Currency retCurrency = new Currency();
            switch (currency.type)
            {
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    retCurrency.type = Currency.CURRENCY_TYPE.COLORMETAL;
                    retCurrency.restAmount = (int)(currency.restAmount * restPercent);
                    break;
                case Currency.CURRENCY_TYPE.GOLD:
                    retCurrency.type = Currency.CURRENCY_TYPE.GOLD;
                    retCurrency.restAmount = (int)(currency.restAmount * restPercent);
                    break;
                case Currency.CURRENCY_TYPE.OIL:
                    retCurrency.type = Currency.CURRENCY_TYPE.OIL;
                    retCurrency.restAmount = (int)(currency.restAmount * restPercent);
                    break;
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    retCurrency.type = Currency.CURRENCY_TYPE.PRECISIONPART;
                    retCurrency.restAmount = (int)(currency.restAmount * restPercent);
                    break;
                case Currency.CURRENCY_TYPE.STEEL:
                    retCurrency.type = Currency.CURRENCY_TYPE.STEEL;
                    retCurrency.restAmount = (int)(currency.restAmount * restPercent);
                    break;
            }
            retCurrList.Add(retCurrency);
        }
        return retCurrList;
    }

    /// <summary>
    /// Updates cannons on the displayed ship model and on the next-ship preview. Each is touched
    /// only when it exists and carries a WarShip component, and the preview only when
    /// GetNextWarship returns a ship.
    /// </summary>
    public void ChangeModel(AbsWarship shipData)
    {
        if (ShipObject.GetInstance() != null
            && ShipObject.GetInstance().GetShipObj() != null
            && ShipObject.GetInstance().GetShipObj().GetComponent<WarShip>())
        {
            ShipObject.GetInstance().GetShipObj().GetComponent<WarShip>().UpgradeCannon(shipData);
        }
        AbsWarship nextShip = warshipController.GetNextWarship(shipData.id);
        if (nextShip != null
            && ShipObject.GetInstance() != null
            && ShipObject.GetInstance().GetNextShipObj() != null
            && ShipObject.GetInstance().GetNextShipObj().GetComponent<WarShip>())
        {
            ShipObject.GetInstance().GetNextShipObj().GetComponent<WarShip>().UpgradeCannon(nextShip);
        }
    }

    /// <summary>
    /// Scans teams in index order and returns the first that holds the ship id in any slot, or
    /// null.
    /// </summary>
    public ShipTeamList GetTeam(int shipID)
    {
        for (int i = 0;i< All_Ship_TeamList.Count;i++)
        {
            for (int j = 0;j < All_Ship_TeamList[i].TeamList.Count;j++)
            {
                if (All_Ship_TeamList[i].TeamList[j].ship != null
                    && All_Ship_TeamList[i].TeamList[j].ship.id == shipID)
                {
                    return All_Ship_TeamList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// With WarOrFree true the ship goes into the first empty slot of the current team, and nothing
    /// happens when the team is full. With false, the first slot holding that ship is cleared. An
    /// id with no warship changes nothing.
    /// </summary>
    public void ChangeShip(bool WarOrFree, int id)
    {
        AbsWarship warship = warshipController.GetWarship(id);
        if (warship != null)
        {
            for (int i = 0;i < shipTeamPosList.Count;i++)
            {
                if (WarOrFree)
                {
                    if (shipTeamPosList[i].ship == null)
                    {
                        shipTeamPosList[i].ship = warship;
                        break;
                    }
                }
                else
                {
                    if (shipTeamPosList[i].ship == warship)
                    {
                        shipTeamPosList[i].ship = null;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The recipe is looked up by the unit's info id and the ship's level, not the unit's level.
    /// </summary>
    public int GetUnitNeedTime(UnitDecorator unit, int shipLV)
    {
        recipesInfo recipe = RecipesPool.GetInfo(unit.info.id, shipLV);
        return recipe.upLevelNeedTime;
    }

    /// <summary>
    /// The order matters: the old snapshot is taken before ReSetFightProperty and the new one
    /// after. Spell buffs are refreshed across all ships and the in-team ships in between, so the
    /// new snapshot includes them. A null ship is ignored.
    /// </summary>
    public void ShipPropertyChange(AbsWarship ship, PropertyChangeSource source)
    {
        if (ship != null)
        {
            Old_FightProperty = ship.GetFightProperty();
            ship.ReSetFightProperty();
            WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());
            Now_FightProperty = ship.GetFightProperty();
            if (curSelectShip != null && ship == curSelectShip)
            {
                ChangeSource = source;
                IsChangeProperty = true;
            }
        }
    }

    /// <summary>
    /// Adds one line per stat that increased, as label, "+" and the truncated difference. atk 120
    /// to 135.7 gives "+15", and a stat that fell or stayed equal adds nothing. hp and hpVolume use
    /// the same label, so two lines can share it. critHurt is divided by 100 and shown as a
    /// percent, so a rise of 250 gives "2.5%".
    /// </summary>
    public List<string> ChangeTextForFightProperty(FightProperty NowFight, FightProperty NextFight)
    {
        List<string> list = new List<string>();

        if (NowFight.atk < NextFight.atk)
        {
            list.Add((Config.ConfigString[147]) + "+" + ((int)(NextFight.atk - NowFight.atk)).ToString());
        }
        if (NowFight.atkSpeed < NextFight.atkSpeed)
        {
            list.Add((Config.ConfigString[501]) + "+" + ((int)(NextFight.atkSpeed - NowFight.atkSpeed)).ToString());
        }
        if (NowFight.crit < NextFight.crit)
        {
            list.Add((Config.ConfigString[148]) + "+" + ((int)(NextFight.crit - NowFight.crit)).ToString());
        }
        if (NowFight.dodge < NextFight.dodge)
        {
            list.Add((Config.ConfigString[152]) + "+" + ((int)(NextFight.dodge - NowFight.dodge)).ToString());
        }
        if (NowFight.hit < NextFight.hit)
        {
            list.Add((Config.ConfigString[149]) + "+" + ((int)(NextFight.hit - NowFight.hit)).ToString());
        }
        if (NowFight.hp < NextFight.hp)
        {
            list.Add((Config.ConfigString[150]) + "+" + ((int)(NextFight.hp - NowFight.hp)).ToString());
        }
        if (NowFight.resistCrit < NextFight.resistCrit)
        {
            list.Add((Config.ConfigString[151]) + "+" + ((int)(NextFight.resistCrit - NowFight.resistCrit)).ToString());
        }
		if (NowFight.hpVolume < NextFight.hpVolume)
		{
			list.Add((Config.ConfigString[150]) + "+" + ((int)(NextFight.hpVolume - NowFight.hpVolume)).ToString());
		}
		if (NowFight.critHurt < NextFight.critHurt)
		{
			list.Add((Config.ConfigString[2699]) + "+" + ((NextFight.critHurt - NowFight.critHurt)/100f).ToString() + "%");
		}
       
        return list;
    }

    /// <summary>
    /// Returns the first ship in GetWarshipList(true) that reports a unit able to level up, or
    /// null.
    /// </summary>
    public AbsWarship CheckUnit()
    {
        for (int i = 0; i < warshipController.GetWarshipList(true).Count; i++)
        {
            AbsWarship ship = warshipController.GetWarshipList(true)[i];
            if (ship.IsCanLevelUpUnit())
            {
                return ship;
            }
        }
        return null;
    }
    /// <summary>
    /// The local captainController hides the property of the same name. Returns the first officer
    /// whose skill can level up, in officerList order, or null.
    /// </summary>
    public Officer CheckCaptainSkill()
    {
        OfficerHandler captainController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        for (int i = 0; i < captainController.officerList.Count; i++)      //脱下的船长应该没有技能升级需求
        {
            if (captainController.officerList[i].CanSkillLvUp())
                return captainController.officerList[i];
        }
        return null;
    }

    /// <summary>
    /// True when any gunner cabin position, checked first, or any seaman cabin position has state
    /// value 1.
    /// </summary>
    public bool CheckEmeptySailor(AbsWarship ship)
    {
        for (int i = 0; i < ship.gunnerCabin.GetPositionStateList().Count; i++)
        {
            if (ship.gunnerCabin.GetPositionStateList()[i] == 1)
            {
                return true;
            }
        }
        for (int j = 0; j < ship.seamanCabin.GetPositionStateList().Count; j++)
        {
            if (ship.seamanCabin.GetPositionStateList()[j] == 1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Uses a direct cast, which throws InvalidCastException if the Sailor handler has another
    /// type, unlike the as casts in the properties.
    /// </summary>
    public bool CheckLvSalior()
    {
        SailorController sailorController = (SailorController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor);
        foreach (SailorData sailor in sailorController.GetAllSailorsList())
        {
            if (sailor.CanLvUp())
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Compares the player's level with needCaptainLv from SailorPool's open info 1.
    /// </summary>
    public bool CheckSailorOpen()
    {
        if (player.level >= SailorPool.GetOpenInfo(1).needCaptainLv)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the war team has an empty slot and the player owns more ships than are placed. For
    /// example, 3 filled with 5 ships gives true, and 3 filled with 3 ships gives false. The ship
    /// count comes from GetWarshipList(false), unlike the true used elsewhere.
    /// </summary>
    public bool CheckTeam()
    {
        int num = 0;
        foreach (ShipTeamPos item in WarShipTeam.TeamList)
        {
            if (item.ship != null)
            {
                num++;
            }
        }
        if (num < ShipTeamPosCount && num < warshipController.GetWarshipList(false).Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when either queue holds fewer entries than its capacity. For example, RuningCount 2
    /// with one running entry gives true.
    /// </summary>
    public bool IsHaveUnitLevelUpRuning()
    {
        if (RuningTimeList.Count < RuningCount)
        {
            return true;
        }
        if (WaitingTimeList.Count < WaitingCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks ships of the current team only; returns at the first ship with a unit able to level
    /// up.
    /// </summary>
    public bool IsCanUnitLevelUpInTeam()
    {
        for (int i = 0; i < shipTeamPosList.Count; i++)
        {
            if (shipTeamPosList[i].ship != null)
            {
                if (shipTeamPosList[i].ship.IsCanLevelUpUnit())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan over the current team, asking each ship whether its captain can be operated on.
    /// </summary>
    public bool IsCanOperationCaptainInTeam()
    {
        for (int i = 0; i < shipTeamPosList.Count; i++)
        {
            if (shipTeamPosList[i].ship != null)
            {
                if (shipTeamPosList[i].ship.IsCanOperationCaptian())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan over the current team, asking each ship about its sailors.
    /// </summary>
    public bool IsCanOperationSailorInTeam()
    {
        for (int i = 0; i < shipTeamPosList.Count; i++)
        {
            if (shipTeamPosList[i].ship != null)
            {
                if (shipTeamPosList[i].ship.IsCanOperationSailor())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The checks short-circuit, so later ones are skipped once one passes. CheckTeam looks at
    /// WarShipTeam, while the three InTeam checks use the current team.
    /// </summary>
    public bool IsNeedRedPoint()
    {
        if (IsCanUnitLevelUpInTeam()
            || shipBluePrintsController.Check()
            || CheckTeam()
            || IsCanOperationCaptainInTeam()
            || IsCanOperationSailorInTeam()
            )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A new reformId plays the award sound, stores the id and success point, and recomputes
    /// properties. It also starts the model change when promoteLv moves from 0 or below to above 0.
    /// isPopUp is read from the ship's reform info before reformId is overwritten. An unchanged
    /// reformId plays another sound, shows a tip and stores only the success point. The panel
    /// refreshes in both cases, and America-area accounts also submit reform data through the SDK.
    /// </summary>
    public void OnApplyWarshipReform(ushort shipId, int reformId, byte sucessPoint)
    {
        WarshipReformInfo info = WarshipReformPool.GetWarshipReformInfo(reformId);
        AbsWarship ship = warshipController.GetWarship(shipId);
        if (ship.reformId != reformId)
        {
            bool isPopUp = false;
            if (ship.warshipReformInfo.promoteLv <= 0 && info.promoteLv > 0)
            {
                isPopUp = true;
            }
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);

            ship.reformId = reformId;

            ship.reformSucessPoint = sucessPoint;

            ShipPropertyChange(ship, PropertyChangeSource.WarshipReform);

            if (isPopUp)
            {
                GameManager.GetInstance()
                    .StartCoroutine(ShipObject.GetInstance().ChangeModle(ship));
            }
        }
        else
        {
            MusicManager.instance.Play(AudioConfig.Btn_StartFight);
            string tip = Config.ConfigString[3602];
            TipManager.GetInstance().ShowOperationResultTip(tip);

            ship.reformSucessPoint = sucessPoint;
        }

        PanelManager.GetInstance().RefrushCurrentPanel();

        //设置SDK
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            DraviTraGameSDK.submitExtendData("shippromote", GameManager.GetInstance().GetPlayer().level,
                GameManager.GetInstance().GetPlayer().LastExp, shipId, info.level, info.level - 1, 0, 0);
        }
    }

    /// <summary>
    /// Only an existing soul whose level differs is updated, with a sound and a property recompute;
    /// the panel is refreshed either way.
    /// </summary>
    public void OnApplyWarshipSoul(ushort shipId, byte soulId, byte level)
    {
        AbsWarship ship = warshipController.GetWarship(shipId);
        WarShipSoulData soul = ship.GetSoul(soulId);
        if (soul != null && soul.level != level)
        {
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);

            soul.level = level;
            
            ShipPropertyChange(ship, PropertyChangeSource.WarshipReform);
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Sets the awaken level unconditionally, then recomputes properties with the AwakenLevel
    /// source and refreshes the panel.
    /// </summary>
    public void OnApplyWarShipAwaken(ushort shipId, int level)
    {
        AbsWarship ship = warshipController.GetWarship(shipId);
        ship.awakenLevel = level;
        ShipPropertyChange(ship, PropertyChangeSource.AwakenLevel);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    #endregion
}
