/*
 * Keeps the client-side building state for one player and answers UI questions about it. That
 * state is the harbour list, the list searched by id, the cached mine and upgrading lists, and the
 * upgrade queue size. Lookups by type go through the first harbour in islandList. Lookups by id
 * scan BuildingList, and view methods scan BuildViewManager's buildViewList. LevelUpBuilds and
 * MineList are rebuilt only by GetLevelUpBuild and GetMineBuilding, so CheckLvUp, CheckLvUpCount
 * and the capacity-time lists see whatever those calls last produced. Mine timing and red-point
 * checks combine building info with bonuses and flags from other handlers fetched through
 * GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using Util;
using UnityEngine;

class ConstructionController : IHandler
{
    /// <summary>
    /// Filled by ConstructionAction.OnApplyBuildingList; GetBuilding reads only index 0.
    /// </summary>
    public List<AbsHarbour> islandList = new List<AbsHarbour>();
    /// <summary>
    /// Cache rebuilt by GetLevelUpBuild; CheckLvUp and CheckLvUpCount read its count without
    /// rebuilding it.
    /// </summary>
    public List<BuildView> LevelUpBuilds = new List<BuildView>();
    /// <summary>
    /// Searched linearly by GetBuildingFromID.
    /// </summary>
    public List<Construction> BuildingList = new List<Construction>();
    /// <summary>
    /// Upgrade slot count read from the building list message.
    /// </summary>
    public int TimeCountTeam = 0;
    public Construction CurBuilding;
    public BuildView CurBuildView;
    /// <summary>
    /// Income from the most recent output reply, written by ConstructionAction.OnApplyOutPut.
    /// </summary>
    public int OutPutNum = 0;
    /// <summary>
    /// Cache rebuilt by GetMineBuilding and read by GetMaxCapacityTimeList and
    /// GetMaxCapacityNameList.
    /// </summary>
    public List<AbsMineConstruction> MineList = new List<AbsMineConstruction>();
    /// <summary>
    /// Set by OnApplyBuildingList, cleared by Init, and reported by IsEnd.
    /// </summary>
    public bool isFinish = false;

    private Player player;

    public ConstructionController(Player player)
    {
        this.player = player;
        // In demo mode no building list is requested.
        if (!GameManager.GetInstance().IsDemo)
        {
            ConstructionAction.GetInstance().ApplyBuildingList();
        }
    }
    public bool IsEnd()
    {
        return isFinish;
    }
    public HandlerType GetHanderType()
    {
        return HandlerType.BUILDING;
    }
    public void Init(Player oPlayer)
    {
        // Clears the harbours and the done flag and requests the list again.
        islandList = new List<AbsHarbour>();
        ConstructionAction.GetInstance().ApplyBuildingList();
        player = oPlayer;
        isFinish = false;
    }

    public void StartIsland()
    {
        Application.LoadLevel("Island");
        PanelManager.GetInstance().ShowPanel(Config.Island, false, false);
    }

    // 获取
    public Construction GetBuilding(int type)
    {
        // In test mode every lookup returns null; otherwise the building of the given type comes
        // from the first harbour.
        if (!GameManager.GetInstance().IsTest)
        {
            return islandList[0].getBuildings().GetOneBuilding(type);
        }
        else
            return null;
    }
    //根据id获取建筑
    public Construction GetBuildingFromID(int id)
    {
        // Linear scan returning the first building with a matching id, or null when none matches.
        for (int i = 0; i < BuildingList.Count; i++)
        {
            if (BuildingList[i].id == id)
            {
                return BuildingList[i];
            }
        }
        return null;
    }
    //获取产矿建筑
    public List<AbsMineConstruction> GetMineBuilding()
    {
        // Cleared and refilled from the current views on every call, so earlier returned
        // references see the new contents.
        MineList.Clear();
        foreach (BuildView BV in BuildViewManager.GetInstance().buildViewList)
        {
            if (BV.GetBuilding() is AbsMineConstruction)
            {
                MineList.Add((AbsMineConstruction)BV.GetBuilding());
            }
        }
        return MineList;
    }
    // 获取
    public ConstructionInfo GetInfo(int id)
    {
        return GetBuilding(id).GetBuildingInfo();
    }
    //获取升级中的队列
    public List<BuildView> GetLevelUpBuild()
    {
        // Rebuilds the cache from the views, skipping null views and views without a building, and
        // keeps only those in the UPLEVELING state.
        if (LevelUpBuilds != null)
        {
            LevelUpBuilds.Clear();
            if (BuildViewManager.GetInstance() != null)
            {
                foreach (BuildView BV in BuildViewManager.GetInstance().buildViewList)
                {
                    if ((BV != null) && (BV.GetBuilding() != null))
                    {
                        if ((BV.GetBuilding()).GetBuildingState() == BuildingState.UPLEVELING)
                        {
                            LevelUpBuilds.Add(BV);
                        }
                    }
                }
            }
        }
        return LevelUpBuilds;
    }
    public buildType GetBuildingTypes(int id)
    {
        // Mine is tested before Function, and anything matching neither, including a null
        // building, is reported as Other.
        if (GetBuilding(id) is AbsMineConstruction)
        {
            return buildType.Mine;
        }
        else if (GetBuilding(id) is FunctionConstruction)
        {
            return buildType.Function;
        }
        else
        {
            return buildType.Other;
        }
    }

    /// <summary>
    /// Returns num2 minus num1 with an explicit sign: (5, 8) gives "+3", (8, 5) gives "-3", and
    /// equal values give "+0".
    /// </summary>
    public string CompareWith(int num1, int num2)
    {
        int a = num2 - num1;
        if (a >= 0)
        {
            return "+" + a.ToString();
        }
        else
        {
            return a.ToString();
        }
    }

    public void HideAllBuilding()
    {
        // Views without a model are skipped. The collider is disabled along with the model, so
        // hidden buildings stop receiving raycast hits.
        List<BuildView> buildViewList = BuildViewManager.GetInstance().buildViewList;
        foreach (BuildView buildView in buildViewList)
        {
            if (buildView.model != null)
            {
                buildView.model.SetActive(false);
                buildView.GetComponent<Collider>().enabled = false;
            }
        }
    }

    public void HideBuilding(BuildingType type)
    {

        List<BuildView> buildViewList = BuildViewManager.GetInstance().buildViewList;
        foreach (BuildView buildView in buildViewList)
        {
            // Hides every view of the given type, not just the first one.
            if (buildView.GetBuilding().getBuildingType() == type && buildView.model != null)
            {
                buildView.model.SetActive(false);
                buildView.GetComponent<Collider>().enabled = false;
            }
        }
    }
    public GameObject OpenBuilding(BuildingType type)
    {

        List<BuildView> buildViewList = BuildViewManager.GetInstance().buildViewList;
        foreach (BuildView buildView in buildViewList)
        {
            // Shows only the first matching view with a model and returns its NameTarget object;
            // returns null if none matches.
            if (buildView.GetBuilding().getBuildingType() == type && buildView.model != null)
            {
                buildView.model.SetActive(true);
                buildView.GetComponent<Collider>().enabled = true;
                return buildView.NameTarget.gameObject;
            }
        }
        return null;
    }
    public GameObject ShowBuilding(BuildingType type)
    {
        List<BuildView> buildViewList = BuildViewManager.GetInstance().buildViewList;
        foreach (BuildView buildView in buildViewList)
        {
            // Same as OpenBuilding, but returns the model's own GameObject.
            if (buildView.GetBuilding().getBuildingType() == type && buildView.model != null)
            {
                buildView.model.SetActive(true);
                buildView.GetComponent<Collider>().enabled = true;
                return buildView.model.gameObject;
            }
        }
        return null;
    }
    public BuildView GetBuildView(BuildingType type)
    {
        List<BuildView> buildViewList = BuildViewManager.GetInstance().buildViewList;
        foreach (BuildView buildView in buildViewList)
        {
            if (buildView.GetBuilding().getBuildingType() == type)
            {
                return buildView;
            }
        }
        return null;
    }
    //页面建造好后给予一定矿
    public void GiveDefaultOutPut(int id)
    {
        // Adds one period of output to the mine's stored value. With institute bonus a > 0 it adds
        // max(outPut*a, 1): outPut 10 and a 0.2 give 12, while outPut 3 and a 0.2 give 4. The
        // result is truncated to int.
        Construction building = GetBuildingFromID(id);
        float outIn = (building as AbsMineConstruction).GetInfo().outPut;
        float a = instituteController.GetBuildingPlusProperty(building.getBuildingType());
        if (a > 0)
        {
            outIn += outIn * a > 1 ? outIn * a : 1;
        }
        (building as AbsMineConstruction).outPutValue += (int)outIn;

    }

    //  返回建筑的名称
    public string GetName(int type)
    {
        return GetBuilding(type).GetBuildingInfo().name;
    }

    //是否满足升级条件
    public bool IsSatisfy(int type, int Lv)
    {
        // The int type is narrowed to a byte before becoming a BuildingType; the result is true
        // when that building's level is at least Lv.
        Construction building = GetBuildView((BuildingType)(byte)type).GetBuilding();
        if (building.GetBuildingInfo().level >= Lv)
        {
            return true;
        }
        return false;
    }

    //移动镜头至某个建筑
    public void CheckOneBuilding(BuildView view)
    {
        // The camera target is the building's NameTarget, offset by LerpX and LerpZ at the
        // camera's fixed Height.
        Vector3 T_pos = new Vector3(view.NameTarget.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, view.NameTarget.transform.position.z + BuildingCamera.instance.LerpZ);
        BuildingCamera.instance.TargetVector3 = BuildingCamera.instance.JudgePos(BuildingCamera.instance.TargetVector3);
        GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos, null));
        // After the camera move starts, the island panel is pointed at the building.
        IslandPanel.GetInstance().LookAtBuilding(view.GetBuilding());
    }

    //返回产矿建筑生产完需要时间
    public string LastTimeToMaxCapacity(AbsMineConstruction mine)
    {
        // Capacity gets max(capacity*a, 1) when a > 0, while output gets outPut*b only when that
        // exceeds 1. The remaining amount divided by hourly output, times 3600, gives seconds,
        // which are formatted as hours.
        float Capacity = mine.GetInfo().maxCapacity;
        float a = instituteController.GetBuildingPlusProperty(mine.getBuildingType());
        if (a > 0)
        {
            Capacity += Capacity * a > 1 ? Capacity * a : 1;
        }
        int value = (int)Capacity - mine.outPutValue;
        float outIn = mine.GetInfo().outPut;
        float b = instituteController.GetBuildingPlusProperty(mine.getBuildingType());
        outIn += outIn * b > 1 ? outIn * b : 0;
        float time = value * 1.0f / outIn;
        time = time * 3600;
        return TimeManager.TimeToHoursForChinese((int)time);
    }

    private InstituteController instituteController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
        }
    }
    //镜头直达某个建筑
    public IEnumerator GoToDirect(BuildView view)
    {
        // Waits until the player panel is shown before moving the camera; CheckOneBuilding then
        // repeats the move and also points the island panel.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.PlayerPanel, false, false));
        ConstructionController buildingController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        Vector3 T_pos = new Vector3(view.NameTarget.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, view.NameTarget.transform.position.z + BuildingCamera.instance.LerpZ);
        BuildingCamera.instance.TargetVector3 = BuildingCamera.instance.JudgePos(BuildingCamera.instance.TargetVector3);
        GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos, null));
        buildingController.CheckOneBuilding(view);
    }

    /// <summary>
    /// A type-specific condition is checked first. When it is false, or the type has no case
    /// (MAINBASE and anything unlisted), the result falls back to CheckLvUp.
    /// </summary>
    public bool IsNeedRedPoint(BuildingType type)
    {
        bool b = false;
        switch (type)
        {
            case BuildingType.BAR:
                bool isNew = activityController.IsNewClaim();
                if (isNew)
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.GRADUATESCHOOL:
                if (instituteController.IsIdle && instituteController.CheckProjectDataCanLvUp())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.SHIPHOUSE:
                if (shipHouseController.IsNeedRedPoint())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            // Any one of the four feature handlers reporting a red point is enough.
            case BuildingType.FIGHTHOUSE:
                if (arenaController.IsNeedRedPoint() || shipFactoryController.IsNeedRedPoint() || climbingController.IsNeedRedPoint() || militaryRankController.IsNeedRedPoint())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.CAPTAINSCHOOL:
                if (schoolController.IsNeedRedPoint())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.SHOP:
                if (shopController.IsNeedRedPoint())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.MAINBASE:

                break;
        }
        if (!b)
        {
            b = CheckLvUp(type);
        }
        return b;
    }

    /// <summary>
    /// Differs from IsNeedRedPoint in three ways: FIGHTHOUSE also consults
    /// resourceGuankaController, SHOP has no case, and there is no CheckLvUp fallback.
    /// </summary>
    public bool IsEnterNeedRedPoint(BuildingType type)
    {
        bool b = false;
        switch (type)
        {
            case BuildingType.BAR:
                bool isNew = activityController.IsNewClaim();
                if (isNew)
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.GRADUATESCHOOL:
                if (instituteController.IsIdle && instituteController.CheckProjectDataCanLvUp())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.SHIPHOUSE:
                if (shipHouseController.IsNeedRedPoint())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.FIGHTHOUSE:
                if (arenaController.IsNeedRedPoint() || shipFactoryController.IsNeedRedPoint() || climbingController.IsNeedRedPoint() || militaryRankController.IsNeedRedPoint() || resourceGuankaController.IsNeedRedPoint())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.CAPTAINSCHOOL:
                if (schoolController.IsNeedRedPoint())
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                break;
            case BuildingType.MAINBASE:

                break;
        }
        return b;
    }

    public bool CheckLvUp(BuildingType type)
    {
        // Checks run in this order: building opened, a free upgrade slot, a next level existing,
        // the currency held, then level prerequisites.
        CurrencyController currencyController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        Construction building = GetBuilding((byte)type);
        if (building.GetBuildingState() != BuildingState.OPENED) { return false; }
        // Uses LevelUpBuilds as last rebuilt by GetLevelUpBuild; a stale cache changes the answer.
        if (LevelUpBuilds.Count >= TimeCountTeam) { return false; }
        // A nextLevelId of 0 is treated as having no next level.
        if (building.GetBuildingInfo().nextLevelId == 0) { return false; }
        if (currencyController.IsHaveCurrency(building.GetBuildingInfo().GetUpLevelNeedCurrencyList()))
        {
            return CheckLvUpByLevel(type);
        }
        return false;
    }

    public bool CheckLvUpByLevel(BuildingType type)
    {

        Construction building = GetBuilding((byte)type);
        // Only the first prerequisite pair is examined. When a prerequisite exists, the player
        // level requirement is not checked at all. With neither requirement the result is false.
        if (building.GetBuildingInfo().NeedBuildingIDs.Count > 0)
        {
            if (IsSatisfy(building.GetBuildingInfo().NeedBuildingIDs[0], building.GetBuildingInfo().NeedBuildingLv[0]))
            {
                return true;
            }
            return false;
        }
        if (building.GetBuildingInfo().upLevelNeedPlayerLevel > 0)
        {
            if (player.level >= building.GetBuildingInfo().upLevelNeedPlayerLevel)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;

    }

    //升级建筑的时间集合
    public List<long> GetLevelUpBuildingTimeList()
    {
        List<long> resultList = new List<long>();
        List<BuildView> BVList = GetLevelUpBuild();
        if (BVList != null)
        {
            foreach (BuildView BV in BVList)
            {
                if (BV != null)
                {
                    Construction c = BV.GetBuilding();
                    if (c != null)
                    {
                        // Remaining upgrade time multiplied by 1000, the same scaling the capacity
                        // list uses for milliseconds.
                        resultList.Add((long)c.time.currentTime * 1000);
                    }
                }
            }
        }
        return resultList;

    }
    //升级建筑的名字集合
    public List<string> GetLevelUpBuildingNameList()
    {
        List<string> resultList = new List<string>();
        List<BuildView> BVList = GetLevelUpBuild();
        foreach (BuildView BV in BVList)
        {
            if (BV != null)
            {
                Construction c = BV.GetBuilding();
                if (c != null)
                {
                    resultList.Add(c.GetBuildingInfo().name);
                }
            }
        }
        return resultList;
    }
    //产矿建筑存储满所剩时间的集合 时间按毫秒
    public List<long> GetMaxCapacityTimeList()
    {
        List<long> resultList = new List<long>();
        // Reads MineList as last filled by GetMineBuilding; this method does not rebuild it.
        foreach (AbsMineConstruction mine in MineList)
        {
            long value = GetMaxCapacityTime(mine) * 1000;
            resultList.Add(value);
        }
        return resultList;
    }
    //产矿建筑名字的集合
    public List<string> GetMaxCapacityNameList()
    {
        List<string> resultList = new List<string>();
        foreach (AbsMineConstruction mine in MineList)
        {
            if (mine != null)
            {
                // Mines without mineInfo are skipped, so this list can be shorter than
                // GetMaxCapacityTimeList and indexes may not line up.
                if (mine.mineInfo != null)
                    resultList.Add(mine.mineInfo.name);
            }
        }
        return resultList;
    }
    /// <summary>
    /// Same formula as LastTimeToMaxCapacity, returned as whole seconds. Capacity 1000, stored 400,
    /// outPut 200, with no bonus: 600 / 200 = 3 hours, which gives 10800.
    /// </summary>
    private int GetMaxCapacityTime(AbsMineConstruction mine)
    {
        float Capacity = mine.GetInfo().maxCapacity;
        float a = instituteController.GetBuildingPlusProperty(mine.getBuildingType());
        if (a > 0)
        {
            Capacity += Capacity * a > 1 ? Capacity * a : 1;
        }
        int value = (int)Capacity - mine.outPutValue;
        float outIn = mine.GetInfo().outPut;
        float b = instituteController.GetBuildingPlusProperty(mine.getBuildingType());
        outIn += outIn * b > 1 ? outIn * b : 0;
        int time = (int)((value * 1.0f / outIn) * 3600);
        return time;
    }
    public bool CheckLvUpCount()
    {
        // True while fewer buildings are upgrading than TimeCountTeam, using the cached
        // LevelUpBuilds.
        if (LevelUpBuilds.Count >= TimeCountTeam)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// These handler properties are each resolved from the current player on every access.
    /// </summary>
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }

    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }

    private ShipBluePrintsController shipBluePrintsController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        }
    }
    private ArenaController arenaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
        }
    }

    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }

    private MilitaryRankController militaryRankController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
        }
    }

    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    private SchoolHandler schoolController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        }
    }

    private ShopController shopController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController;
        }
    }

    private ResourceGuankaController resourceGuankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController;
        }
    }
}
