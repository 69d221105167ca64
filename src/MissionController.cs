/*
 * Holds the player's mission lists and the rules that read them. MissionTable maps a type
 * (TYPE_MAIN 1, TYPE_DAILY 2) to a list of MissionForPlayer. MissionAction fills and edits these
 * lists from server messages, and UI code reads them through the lookup, counting and red-point
 * methods. The completeTypeId constants say what a mission asks the player to do. GoToDirect uses
 * them to open the matching panel or coroutine, and IsCanRedPoint uses them to decide whether an
 * unfinished daily mission should be flagged. Other handlers, such as buildings, ship house and
 * activities, are fetched from the current player on each access.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionController:IHandler
{
    /// <summary>
    /// Values match TYPE_MAIN and TYPE_DAILY. MissionTable itself is keyed by those int constants.
    /// </summary>
    public enum MissionType : byte
    {
        MAIN = 1,
        DAILY = 2,
    }
    Player player;
    /// <summary>
    /// Diamond price of the next daily refresh. MissionAction writes it, together with
    /// refreshCount, from daily list replies and refresh replies.
    /// </summary>
    public ushort refreshCostDiamond;
    public ushort refreshCount;
    public MissionType mission_type = MissionType.MAIN;
  
    /// <summary>
    /// A type has no key until its list reply arrives, so GetMissionList returns null for it before
    /// then.
    /// </summary>
    public  Dictionary<int, List<MissionForPlayer>> MissionTable = new Dictionary<int, List<MissionForPlayer>>();

    public MissionController(Player oPlayer)
    {
        player = oPlayer;

    }

    public HandlerType GetHanderType()
    {
        return  HandlerType.MISSION;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;

        if (!GameManager.GetInstance().IsDemo)
        {

        }
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// The as cast yields null when the ACTIVITY handler is not an ActivityController.
    /// </summary>
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
            
        }
    }
    /// <summary>
    /// Direct cast, so a handler of another type throws when GoToDirect reaches a ship house
    /// branch.
    /// </summary>
    private ShipHouseController shipHouseController
    {
        get
        {
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        }
    }

    /// <summary>
    /// Returns the live list, not a copy. Callers that add or remove entries change MissionTable
    /// directly. An unknown type logs an error and returns null.
    /// </summary>
    public List<MissionForPlayer> GetMissionList(int type)
    {
        if (MissionTable.ContainsKey(type))
        {
            return MissionTable[type];
        }
        else
        {
            Debug.LogError("找不到该类型的任务列表.");

            return null;
        }
    }

    /// <summary>
    /// Appends only when the type's list exists. Finish and award flags keep their default 0, and
    /// progress is set after the entry is already in the list.
    /// </summary>
    public void AddMission(int type, int id,int num)
    {
        if (MissionTable.ContainsKey(type))
        {
            MissionForPlayer mission = new MissionForPlayer();
            mission.InfoId = id;
            MissionTable[type].Add(mission);
            mission.NowValues = num;
            
        }
        else
        {
            Debug.LogError("找不到该类型的任务.");
        }
    }

    /// <summary>
    /// Removes entries whose InfoId equals id from the stored list in place. The type's list must
    /// already be loaded.
    /// </summary>
    public void RemoveMission(int type, int id)
    {
        List<MissionForPlayer> missionList = GetMissionList(type);

        for (int i = 0; i < missionList.Count; i++)
        {
            if (missionList[i].InfoId == id)
            {
                missionList.Remove(missionList[i]);
            }
        }
    }

    /// <summary>
    /// Linear search returning the first entry with the id. Logs an error and returns null when
    /// none match.
    /// </summary>
    public MissionForPlayer GetMissionInfo(int type, int id)
    {
        List<MissionForPlayer> missionList = GetMissionList(type);

        foreach (MissionForPlayer mission in missionList)
        {
            if (mission.InfoId == id)
            {
                return mission;
            }
        }

        Debug.LogError("找不到该任务.");
        return null;
    }

    /// <summary>
    /// Updates only the first match, then returns. Reaching the end of the list means no match,
    /// which is logged.
    /// </summary>
    public void ChangeMissionNum(int type, int id, int num)
    {
        
        List<MissionForPlayer> missionList = GetMissionList(type);

        foreach (MissionForPlayer mission in missionList)
        {
            if (mission.InfoId == id)
            {
                mission.NowValues = num;
                return;
            }
        }

        Debug.LogError("找不到该任务.");
    }

    /// <summary>
    /// Sets IsFinish to 1 and fills progress the same way OnApplyMission treats finished missions:
    /// 1 for countdown type, completeValue otherwise. Returns the updated entry, or null when the
    /// id is not present.
    /// </summary>
    public MissionForPlayer FinishMission(int type, int id)
    {
        List<MissionForPlayer> missionList = GetMissionList(type);

        foreach (MissionForPlayer mission in missionList)
        {
            if (mission.InfoId == id)
            {
                mission.IsFinish = 1;
                if (mission.missionInfo.completeTypeId == MissionController.COMPLETE_COUNDOWN)
                {
                    mission.NowValues = 1;
                }
                else
                {
                    mission.NowValues = mission.missionInfo.completeValue;
                }
                return mission;

            }
        }
        Debug.LogError("找不到该任务.");
        return null;
    }

    /// <summary>
    /// Clears and refills the existing daily list object, so any reference already holding it sees
    /// the new entries. The daily key must exist; the indexer throws KeyNotFoundException
    /// otherwise.
    /// </summary>
    public void RefreshMission(List<int> ids)
    {
        MissionTable[TYPE_DAILY].Clear();
       
        for (int i = 0; i < ids.Count;i++)
        {
            MissionForPlayer mission = new MissionForPlayer();
            mission.MissionType = TYPE_DAILY;
            mission.InfoId = ids[i];
            MissionTable[TYPE_DAILY].Add(mission);
        }
       
    }

    /// <summary>
    /// Mission types. They serve as MissionTable keys and as the type byte on the wire.
    /// </summary>
    public const int TYPE_MAIN = 1;
    public const int TYPE_DAILY = 2;
	/// <summary>
	/// From here on, the byte constants are completeTypeId values that GoToDirect and IsCanRedPoint
	/// branch on.
	/// </summary>
	public const byte CompleteCustoms = 3;
	 public const  byte  Equipment = 4;
	 public const  byte Shipbuilding= 5;
	public const  byte CustomsMap = 6;
	 public const  byte HarborMap = 18;
	public const  byte HardMap = 19;
    public const byte ExtraMap = 20;
	 public const  byte RecruitmentGeneral = 8;
	public const  byte RecruitSoldiers = 22;
	 public const  byte Training = 9;
	 public const  byte Levelup = 10;
     public const byte Lvup_Skill = 27;
	 public const  byte PrincipalEquip = 14;
	 public const  byte Refit = 15;
    public const  byte ArenaChallenge = 23;
	 public const  byte Climbing = 24;
	 public const  byte SoldierTraining = 25;
	 public const  byte SoldierUpgrade = 26;
    public const byte Chat = 21;
    /// <summary>
    /// Values 30 through 36 form a contiguous range that GoToDirect tests with &gt;= and &lt;=. A
    /// new refit type must fall inside that range to be routed there.
    /// </summary>
    public const byte WoodToRefit = 30;
    public const byte DollItemToRefit = 31;
    public const byte TentacleToRefit = 32;
    public const byte BoneToRefit = 33;
    public const byte MonsterLanceToRefit = 34;
    public const byte MonsterPaperToRefit = 35;
    public const byte SkeletonKeyToRefit = 36;
    public const byte Guide_Drink = 40;
    public const byte Guide_Honours = 41;
    public const byte Guide_GetCard = 42;
    /// <summary>
    /// Shares value 3 with CompleteCustoms, so custom-stage missions are also treated as countdown.
    /// Their target counts as 1, and finishing sets progress to 1.
    /// </summary>
    public const byte COMPLETE_COUNDOWN = 3;

    /// <summary>
    /// Main missions count only while the MainMission function is OPENED; daily missions always
    /// count. For example, 2 finished main and 3 finished daily give 5, or 3 while main is locked.
    /// </summary>
    public int GetFinishMissionCount()
    {
        int num = 0;

        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.MainMission);
        if (state == FunctionShieldState.OPENED)
        {
            num += GetFinishMainMissionCount();
        }

        num += GetFinishDailyMissionCount();
        return num;
    }

    /// <summary>
    /// Counts entries with IsFinish equal to 1. The main list must already be loaded.
    /// </summary>
    public int GetFinishMainMissionCount()
    {
        int num = 0;

        List<MissionForPlayer> listMission = GetMissionList(MissionController.TYPE_MAIN);
        for (int i = 0; i < listMission.Count; i++)
        {
            if (listMission[i].IsFinish == 1)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Same count over the daily list, which must also be loaded.
    /// </summary>
    public int GetFinishDailyMissionCount()
    {
        int num = 0;

        List<MissionForPlayer> listDaylyMission = GetMissionList(MissionController.TYPE_DAILY);
        for (int i = 0; i < listDaylyMission.Count; i++)
        {
            if (listDaylyMission[i].IsFinish == 1)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// True when daily missions are unlocked and at least one unfinished daily mission passes
    /// IsCanRedPoint. Finished entries are not counted.
    /// </summary>
    public bool IsDailyMissionNeedRedPoint()
    {
        if (IsOpenDailyMission())
        {
            int num = 0;

            List<MissionForPlayer> listDaylyMission = GetMissionList(MissionController.TYPE_DAILY);
            for (int i = 0; i < listDaylyMission.Count; i++)
            {
                if (listDaylyMission[i].IsFinish == 0 && IsCanRedPoint(listDaylyMission[i].missionInfo))
                {
                    num ++;
                }
            }
            return num > 0;
           
            
        }
        return false;
    }

    /// <summary>
    /// The overall red point reflects daily missions only; main missions never raise it.
    /// </summary>
    public bool IsNeedRedPoint()
    {
        return IsDailyMissionNeedRedPoint();
    }

    /// <summary>
    /// Daily missions unlock at player level 10 or above.
    /// </summary>
    public bool IsOpenDailyMission()
    {
        if (GameManager.GetInstance().GetPlayer().level >= 10)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Coroutine that takes the player to where the mission can be advanced, chosen by
    /// completeTypeId. Branches that open a panel through ShowPanelCoroutine yield until it is
    /// shown, and only then call into that panel's singleton, which must exist first. Branches that
    /// fail an unlock check show a tip and stop with yield break. It must be run with
    /// StartCoroutine, as MissionItem does through GameManager.
    /// </summary>
    public IEnumerator GoToDirect(MissionInfo info)
    {
        if (info.completeTypeId == MissionController.CompleteCustoms)
        {
            GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
            guankaController.GoToDirect(info.completeValue, false);
        }
        else if (info.completeTypeId == MissionController.CustomsMap ||
            info.completeTypeId == MissionController.HardMap || 
            info.completeTypeId == MissionController.HarborMap ||
            info.completeTypeId == MissionController.ExtraMap)
        {
            // Hard-map missions switch the map panel to its hard view. Every other map kind
            // switches it to normal.
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.GuankaMapPanel, false , false));

            if (info.completeTypeId == MissionController.HardMap)
            {
                GuankaMapPanel.GetInstance().CheckHard();
            }
            else 
            {
                GuankaMapPanel.GetInstance().CheckNormal();
            }
            
        }
        else if (info.completeTypeId == MissionController.Equipment || info.completeTypeId == MissionController.Shipbuilding)
        {
            // Set only when a PlayerPanel instance already exists; otherwise the panel opens
            // without this flag.
            if (PlayerPanel.instance != null)
            {
                PlayerPanel.instance.IsLookingBuild = true;
            }
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.PlayerPanel, false, false));

            if (info.completeTypeId == MissionController.Equipment)
            {
                ConstructionController buildingController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
                // For Equipment missions, progress holds the building type. It is narrowed to a
                // byte and cast to BuildingType to find the view.
                BuildView view = BuildViewManager.GetInstance().GetBuildView((BuildingType)(byte)info.progress);
                buildingController.CheckOneBuilding(view);
            }
            
        }
        else if (info.completeTypeId == MissionController.Chat)
        {
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ChatPanel, false, false));
            ChatPanel.GetInstance().UsefullWord();
        }
        else if (info.completeTypeId == MissionController.RecruitmentGeneral)
        {
            SchoolHandler schoolController = (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);

            bool IsOpen = schoolController.CheckOpenSchool();

            if (IsOpen)
            {
                // Sends the recruit cost, position and hired-sailor requests, then shows the
                // school panel without waiting for it.
                schoolController.ApplyRecruitCost();
                schoolController.ApplyLeightenPosition();
                schoolController.ApplyEmployedSailors();
                PanelManager.GetInstance().ShowPanel(Config.SchoolPanel, false, false);
                
            }
            else
            {
                TipManager.GetInstance().ShowTip(40013);
                yield break;
            }
            
        }
        else if (info.completeTypeId == MissionController.RecruitSoldiers)
        {
            SchoolHandler schoolController = (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
            bool IsOpen = schoolController.CheckOpenSchool();

            if (IsOpen)
            {
                schoolController.ApplyRecruitCost();
                schoolController.ApplyLeightenPosition();
                schoolController.ApplyEmployedSailors();
                // Here the panel is awaited, because OnCheckSailors needs the SchoolPanel instance
                // that GetPanel returns afterwards.
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false, false));
                BasePanel basePanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel);
                ((SchoolPanel)basePanel).OnCheckSailors();
            }
            else
            {
                TipManager.GetInstance().ShowTip(40013);
                yield break;
            }
        }
        else if (info.completeTypeId == MissionController.Training ||
            info.completeTypeId == MissionController.Levelup ||
            info.completeTypeId == MissionController.Lvup_Skill)
        {
            WarshipController warshipController =(WarshipController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);

            GameManager.GetInstance().StartCoroutine(shipHouseController.ShowCaptianDetail());
        }
        else if (info.completeTypeId == MissionController.PrincipalEquip ||
            info.completeTypeId == MissionController.Refit)
        {
           
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false, false));
            PanelManager.GetInstance().ShowPanel(Config.ShipBluePrints, true, false);
            
        }
        else if(info.completeTypeId >= MissionController.WoodToRefit && info.completeTypeId <= MissionController.SkeletonKeyToRefit)
        {
            // Refit-material missions open ship refit only when the guide unit check passes.
            // Otherwise a tip is shown and the coroutine stops.
            GuideController guideController = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
            if (guideController.CheckUnitOpen())
            {
                GameManager.GetInstance().StartCoroutine(shipHouseController.ShowShipRefit());
            }
            else
            {
                TipManager.GetInstance().ShowTip(40014);
                yield break;
            }
        }
        else if (info.completeTypeId == MissionController.ArenaChallenge)
        {
            // The arena opens only once its building state is OPENED. Otherwise the arena's
            // configured unlock notice appears as a floating tip.
            if (buildingController.GetBuilding((int)BuildingType.ARENA).GetBuildingState() == BuildingState.OPENED)
            {
                ArenaController arenaController = (ArenaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena);
                arenaController.ApplySeachPlayer();
                arenaController.ApplySelfFleet();
                PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, false, false);
            }
            else
            {

                string tip = ConstructionPool.GetOpenInfo((byte)BuildingType.ARENA).notice;
                TipManager.GetInstance().ShowFloatTip(tip);

            }
        }
        else if (info.completeTypeId == MissionController.Climbing)
        {
            ClimbingController climbingController = (ClimbingController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER);
            climbingController.ApplyClimbingData();
            PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel, false, false);
        }
        else if (info.completeTypeId == MissionController.SoldierTraining ||
            info.completeTypeId == MissionController.SoldierUpgrade)
        {
            GameManager.GetInstance().StartCoroutine(shipHouseController.ShowSailorLvUp());
        }
        else if (info.completeTypeId == Guide_Drink)
        {
            GameManager.GetInstance().StartCoroutine(activityController.ShowDrink());
          
        }
        else if (info.completeTypeId == Guide_Honours)
        {
            GameManager.GetInstance().StartCoroutine(activityController.ShowHonours());
        }
        else if (info.completeTypeId == Guide_GetCard)
        {
            GameManager.GetInstance().StartCoroutine(activityController.ShowTurn());
        }
        else
        {
            // Any type not listed above only logs the mission id; nothing opens.
            Debug.LogError("Can't go to Direct with MissionId+" + info.id);
        }
    }

    /// <summary>
    /// Starts at true and clears it for locked targets and for types that should never flag.
    /// Guide_Drink, Guide_Honours and every type not named here return false. Custom stages, the
    /// normal, harbor and extra maps, chat, arena and Guide_GetCard always return true.
    /// </summary>
    public bool IsCanRedPoint(MissionInfo info)
    {
        bool isGo = true;

        if (info.completeTypeId == CompleteCustoms)
        {
            
        }

        else if (info.completeTypeId == CustomsMap || info.completeTypeId == HarborMap || info.completeTypeId == ExtraMap)
        {
            
        }
        else if (info.completeTypeId == HardMap)
        {
            // Hard maps count only when map 8501 is known to the stage controller and its state is
            // not CLOSE.
            GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
            GuankaMapInfo mapInfo = guankaController.GetMapInfo(8501);
            if (mapInfo == null || mapInfo.State == GuankaState.CLOSE)
            {
                isGo = false;
            }
        }
        else if (info.completeTypeId == Chat)
        {
            
        }
        else if (info.completeTypeId == ArenaChallenge)
        {
           
        }
        else if (info.completeTypeId == Climbing)
        {
            // Climbing needs the player level to reach the tower's unlock level from
            // ConstructionPool.
            if (GameManager.GetInstance().GetPlayer().level < ConstructionPool.GetOpenInfo((byte)BuildingType.CLIMBING_TOWER).lv)
            {
                isGo = false;
            }
        }
        else if (info.completeTypeId == SoldierTraining ||
            info.completeTypeId == SoldierUpgrade)
        {
            // Sailor training and upgrades need the captain level from SailorPool open info 1.
            if (GameManager.GetInstance().GetPlayer().level < SailorPool.GetOpenInfo(1).needCaptainLv)
            {
                isGo = false;
            }
        }
        else if (info.completeTypeId == Guide_Drink)
        {
            isGo = false;
        }
        else if (info.completeTypeId == Guide_Honours)
        {
            isGo = false;
        }
        else if (info.completeTypeId == Guide_GetCard)
        {

        }
        else
        {
            isGo = false;
        }
        return isGo;
    }

    /// <summary>
    /// True only for Equipment missions whose building, found by progress, is currently UPLEVELING.
    /// MissionItem uses this to start its countdown title. A null info returns false.
    /// </summary>
    public bool IsUpgradeBuildingMission(MissionInfo info)
    {
        if (info != null && info.completeTypeId == MissionController.Equipment)
        {
            if (buildingController.GetBuilding(info.progress).GetBuildingState() == BuildingState.UPLEVELING)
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
            return false;
        }
    }

    /// <summary>
    /// The as cast yields null when the BUILDING handler is not a ConstructionController.
    /// </summary>
    private ConstructionController buildingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        }
    }

    
}
