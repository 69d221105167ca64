/*
 * Keeps the player's GuankaSceneInfo and GuankaMapInfo lists, plus a separate current scene and
 * current map for GuankaLevel.Normal and for the other level, with CurrentGuankaLevel choosing
 * which pair the getters expose. Init copies the scene table from GuankaPool and selects the first
 * scene. Lookups, star totals and red-point checks all scan these lists linearly by id, sceneId,
 * quality or State. Sweep requests go out through GuankaAction.ApplyMopUp, and OnApplyMopUp stores
 * a MopUpFight list and refreshes GuankaMapPanel when GetPanel returns it. GoToDirect moves the
 * player to a map id: it opens the map panel for an open map, or jumps to the end of that map's
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuankaController : IHandler
{
    public int captainExp;
    private Player player;

    /// <summary>
    /// Filled by Init in GuankaPool table order; GetSceneList and GetSceneIndex keep this order,
    /// and the first entry becomes the starting scene.
    /// </summary>
    public List<GuankaSceneInfo> SceneList = new List<GuankaSceneInfo>();
    /// <summary>
    /// Backing field that CurrentSceneInfo returns while CurrentGuankaLevel is Normal; the JintYing
    /// pair below serves every other level.
    /// </summary>
    public GuankaSceneInfo CurrentPuTongSceneInfo; //当前场景
    private GuankaMapInfo CurrenPuTongtMapInfo; //当前关卡
    public GuankaSceneInfo CurrentJintYingSceneInfo; //当前场景
    private GuankaMapInfo CurrenJintYingtMapInfo; //当前关卡
    /// <summary>
    /// Searched by GetMapInfo, GetMapList and the counters; GetNowLastMap and GiveShip depend on
    /// the order of its entries.
    /// </summary>
    public List<GuankaMapInfo> MapList = new List<GuankaMapInfo>();
    public GuankaMapInfo CurShowMapInfo;
    public MapItem ShowMapNormalItem;
    public MapItem ShowMapHardItem;
    public GuankaMapInfo ShowWordMapInfo;
    public int StarNum;
    /// <summary>
    /// Defaults to true; GoToDirect sets it to false when it opens an already open map.
    /// </summary>
    public bool NeedShowWorldMap = true;
    public GuankaMapInfo newGuankaInfo;
    public GuankaSceneInfo newSceneInfo;
    /// <summary>
    /// Chooses which of the paired fields the CurrentSceneInfo and CurrentMapInfo getters return.
    /// It is not changed by their setters.
    /// </summary>
    public GuankaLevel CurrentGuankaLevel = GuankaLevel.Normal;
    private int currentSweepCount;
    /// <summary>
    /// OnApplyMopUp refills this same instance rather than replacing it, so a list already returned
    /// by GetMopUpFightList shows later results.
    /// </summary>
    private List<MopUpFight> mopUpFightList = new List<MopUpFight>();
    public bool NeedShowText = true;
    public bool isFinish=false;

    public GuankaController(Player oPlayer)
    {
        player = oPlayer;
    }

    /// <summary>
    /// The getter reads by CurrentGuankaLevel, but the setter stores by the value's own GetLevel().
    /// Setting a Hard scene while CurrentGuankaLevel is Normal therefore leaves the getter's result
    /// unchanged. A level other than Normal or Hard is ignored by the setter, and a null value
    /// fails at GetLevel().
    /// </summary>
    public GuankaSceneInfo CurrentSceneInfo
    {
        get
        {
            if (CurrentGuankaLevel == GuankaLevel.Normal)
            {
                return CurrentPuTongSceneInfo;
            }
            else
            {
                return CurrentJintYingSceneInfo;
            }
        }
        set
        {
            GuankaSceneInfo sceneInfo = value;
            if (sceneInfo.GetLevel() == GuankaLevel.Normal)
            {
                CurrentPuTongSceneInfo = sceneInfo;
            }
            else if (sceneInfo.GetLevel() == GuankaLevel.Hard)
            {
                CurrentJintYingSceneInfo = sceneInfo;
            }
        }
    }

    /// <summary>
    /// Same routing as CurrentSceneInfo, using GuankaMapInfo.GetLevel(). For example, a map with
    /// sceneId 201 reports Hard, so it lands in the JintYing slot and is read back only once
    /// CurrentGuankaLevel is not Normal.
    /// </summary>
    public GuankaMapInfo CurrentMapInfo
    {
        get
        {
            if (CurrentGuankaLevel == GuankaLevel.Normal)
            {
                return CurrenPuTongtMapInfo;
            }
            else
            {
                return CurrenJintYingtMapInfo;
            }
        }
        set
        {
            GuankaMapInfo mapInfo = value;
            if (mapInfo.GetLevel() == GuankaLevel.Normal)
            {
                CurrenPuTongtMapInfo = mapInfo;
            }
            else if (mapInfo.GetLevel() == GuankaLevel.Hard)
            {
                CurrenJintYingtMapInfo = mapInfo;
            }
        }
    }
    public int CurrentSweepCount
    {
        get { return currentSweepCount; }
        set { currentSweepCount = value; }
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.GUANKA;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
        // Outside demo mode, asks GuankaAction for data before the local scene table is copied.
        if (!GameManager.GetInstance().IsDemo)
        {
            GuankaAction.GetInstance().ApplyGuanka();
        }
        // SceneList is not cleared first, so each call appends the whole table again.
        for (int i = 0; i < GuankaPool.GetInstance().GetTable().Count; i++)
        {
            GuankaSceneInfo temp = GuankaPool.GetInstance().GetTable()[i];
            SceneList.Add(temp);
        }
        // This requires a non-empty table, or it throws ArgumentOutOfRangeException. Because the
        // setter routes by level, a Hard first scene fills only the Hard slot.
        CurrentSceneInfo = SceneList[0];
    }

    public bool IsEnd()
    {
        return isFinish;
    }

    //获取场景
    public GuankaSceneInfo GetSceneInfo(int id)
    {
        // Returns the first scene with a matching id, or null when none matches.
        for (int i = 0; i < SceneList.Count; i++)
        {
            if (SceneList[i].id == id)
            {
                return SceneList[i];
            }
        }
        return null;
    }

    public List<GuankaSceneInfo> GetSceneList(int level) {
        List<GuankaSceneInfo> _list = new List<GuankaSceneInfo>();
        // Compares quality with the given int. GetSceneIndex passes (int)GetLevel(), and the
        // red-point checks test quality 1 and 2.
        for (int i = 0; i < SceneList.Count; i ++) {
            if (SceneList[i].quality == level) {
                _list.Add(SceneList[i]);
            }
        }
        return _list;
    }

    //获取关卡
    public GuankaMapInfo GetMapInfo(int id)
    {
        for (int i = 0; i < MapList.Count; i++)
        {
            if (MapList[i].id == id)
            {
                return MapList[i];
            }
        }
        return null;
    }

    //获取地图里面的所有关卡
    public List<GuankaMapInfo> GetMapList(int id)
    {
        // Returns a new list each call, in MapList order, holding maps whose sceneId equals id; an
        // unknown id gives an empty list.
        List<GuankaMapInfo> temp = new List<GuankaMapInfo>();
        for (int i = 0; i < MapList.Count; i++)
        {
            if (MapList[i].sceneId == id)
            {
                temp.Add(MapList[i]);
            }
        }
        return temp;
    }

    //获取玩家当前最后一张地图
    public GuankaMapInfo GetNowLastMap()
    {
        List<GuankaMapInfo> list = GetMapList(CurrentSceneInfo.id);
        // An empty map list for the current scene makes the index -1, which throws.
        return list[list.Count - 1];
    }

    //获取当前地图所有关卡信息
    public List<GuankaMapInfo> GetCurrentMapList()
    {
        return GetMapList(CurrentSceneInfo.id);
    }

    //是否打开精英关卡
    public bool IsOpenHardSecne()
    {
        // Returns true as soon as any Hard scene has a State other than CLOSE.
        for (int i = 0; i < SceneList.Count; i++)
        {
            if (SceneList[i].GetLevel() == GuankaLevel.Hard)
            {
                if (SceneList[i].State != GuankaState.CLOSE)
                {
                    return true;
                }
            }
        }
        return false;
    }

    #region 战役相关

    //获取章节星星数
    public int GetSceneStarNum(int id)
    {
        // Sums StarNums over the scene's maps, the same total as GetStarsForThisScene(info) for
        // info.id. For example, maps with 3, 2 and 0 stars give 5.
        int startNum = 0;
        GuankaSceneInfo guankaScene = GetSceneInfo(id);
        List<GuankaMapInfo> mapList = GetMapList(id);
        for (int i = 0; i < mapList.Count; i++)
        {
            startNum += mapList[i].StarNums;
        }
        return startNum;
    }
    #endregion

    #region 舰队战报
    /** 获取地图各个关卡的对战信息 */
    public List<Officer> GetCaptainForGuanka(int GuankaId)
    {
        // Builds one Officer for each enemy ship that has a captain, in ship order. Ships whose
        // enemyCaptain is 0 add nothing.
        List<Officer> CaptainList = new List<Officer>();
        // This local shadows the CurrentMapInfo property and does not change the controller's
        // current map.
        GuankaMapInfo CurrentMapInfo = GuankaPool.GetInstance().GetGuankaInfo(GuankaId);
        int AllOfficerCombat = CurrentMapInfo.Combat;
        int CaptainIndex = 0;
        List<int> EnemyShipIds = GuankaPool.GetInstance().GetEnemyShip(GuankaId);
        OfficerHandler officerHandler = (OfficerHandler)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer));
        for (int i = 0; i < EnemyShipIds.Count; i++)
        {
            WarshipInfo tempWarshipInfo = WarshipPool.GetWarshipInfo(EnemyShipIds[i]);
            if (tempWarshipInfo.enemyCaptain == 0) continue;
            // Passes the captain id as both arguments.
            Officer tempOfficer = officerHandler.NewOfficer(tempWarshipInfo.enemyCaptain, tempWarshipInfo.enemyCaptain);
            tempOfficer.AddAllDefaultSpell();
            // Needs spellList to hold at least one entry after AddAllDefaultSpell. The first spell
            // takes the ship's spellLevel.
            if (tempOfficer.spellList[0] != null)
            {
                tempOfficer.spellList[0].level = tempWarshipInfo.spellLevel;
            }
            CaptainList.Add(tempOfficer);
        }
        return CaptainList;
    }
    #endregion

    #region 扫荡
    public void ApplyMopUp(bool isMopUpOnce)
    {
        // CleanOut passes true and CleanOutForMany passes false.
        GuankaAction.GetInstance().ApplyMopUp(isMopUpOnce);
    }

    public void OnApplyMopUp(List<MopUpFight> mopUpFightList)
    {
        // Clearing and then copying keeps the field's list instance, so earlier callers of
        // GetMopUpFightList see the new content.
        this.mopUpFightList.Clear();
        this.mopUpFightList.AddRange(mopUpFightList);

        GuankaMapPanel _panel = (GuankaMapPanel)PanelManager.GetInstance().GetPanel(Config.GuankaMapPanel);
        // The sweep view is refreshed only when GetPanel returns a panel.
        if (_panel != null)
        {
            _panel.ShowMopUpObj();
            _panel.Refresh();
        }
    }

    public List<MopUpFight> GetMopUpFightList()
    {
        return mopUpFightList;
    }

    #endregion

    public void GiveShip()
    {
        PlotController plotHandler = (PlotController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT));
        ShipHouseController shipController = (ShipHouseController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse));
        // With no stars on the current map, only MapList[0] triggers plotHandler.GetPlayerShip;
        // the entries at indexes 1 to 4 return without any action.
        if(CurrentMapInfo.StarNums < 1 && CurrentMapInfo == MapList[0])
        {
            plotHandler.GetPlayerShip();
        }
        else if (CurrentMapInfo.StarNums < 1 && CurrentMapInfo == MapList[1])
        {
            return;
        }
        else if (CurrentMapInfo.StarNums < 1 && CurrentMapInfo == MapList[2])
        {
            return;
        }
        else if (CurrentMapInfo.StarNums < 1 && CurrentMapInfo == MapList[3])
        {
            return;
        }
        else if (CurrentMapInfo.StarNums < 1 && CurrentMapInfo == MapList[4])
        {
            return;
        }
    }

    public void GoToDirect(int GuankaId, bool IsLimit = false)
    {
        GuankaMapInfo mapInfo = GuankaPool.GetInstance().GetGuankaInfo(GuankaId);
        // Any state other than CLOSE opens the map directly. A closed map either shows a tip when
        // IsLimit is true, or jumps to its scene.
        if (mapInfo.State != GuankaState.CLOSE)
        {
            //这次电击屏幕时不需要显示地图
            NeedShowWorldMap = false;
            CurShowMapInfo = mapInfo;
            // CurrentMapInfo is set before CurrentGuankaLevel. This order is fine because the
            // setter routes by the map's own level. Setting the level afterwards makes the getters
            // read the slots just written.
            CurrentMapInfo = mapInfo;
            GuankaSceneInfo newSceneInfo = GuankaPool.GetInstance().GetSceneInfo(mapInfo.sceneId);
            CurrentGuankaLevel = newSceneInfo.GetLevel();
            CurrentSceneInfo = newSceneInfo;
            if (mapInfo != null)
            {
                // The map id is narrowed to short for the request.
                GuankaAction.GetInstance().ApplyGuankaInfo((short)mapInfo.id);
            }
            PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel, false, false);
        }
        else if(IsLimit)
        {
            TipManager.GetInstance().ShowTip(24003);
            return ;
        }
        else
        {
            //添加当前的章节，为了直接跳过去
            GuankaSceneInfo nowSceneInfo = GuankaPool.GetInstance().GetSceneInfo(mapInfo.sceneId);
            CurrentSceneInfo = nowSceneInfo;
            GameManager.GetInstance().StartCoroutine(ShowPanel(mapInfo));
        }
    }

    /// <summary>
    /// 在地图中弹出关卡界面
    /// </summary>
    private System.Collections.IEnumerator ShowPanel(GuankaMapInfo Info)
    {
        // Waits for the panel's coroutine to finish before calling GoToEndGuanka, so the panel
        // singleton is ready. Info.level is cast directly to GuankaLevel.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.GuankaMapPanel, false, false));
        GuankaMapPanel.GetInstance().GoToEndGuanka((GuankaLevel)Info.level);
    }

    /// <summary>
    ///	获取当前章节的星星数
    /// </summary>
    public int GetStarsForThisScene(GuankaSceneInfo info)
    {
        int startNums = 0;
        List<GuankaMapInfo> mapList = GetMapList(info.id);
        for (int i = 0; i < mapList.Count; i++)
        {
            startNums += mapList[i].StarNums;
        }
        return startNums;
    }

    public int GetGuankaStar()
    {
        // Counts stars only on maps whose State is not CLOSE.
        int num = 0;
        for (int i = 0; i < MapList.Count; i++)
        {
            if (MapList[i].State != GuankaState.CLOSE)
            {
                num += MapList[i].StarNums;
            }
        }
        return num;
    }

    public int GetOpenGuankaCount()
    {
        // Counts only maps in PASS state, so open maps in any other state are not counted.
        int num = 0;
        for (int i = 0; i < MapList.Count; i++)
        {
            if (MapList[i].State == GuankaState.PASS)
            {
                num++;
            }
        }
        return num;
    }

    public int GetSceneIndex(GuankaSceneInfo info)
    {
        // Returns the position among scenes of the same quality. A scene that is not found also
        // returns 0, which cannot be told apart from the first scene.
        List<GuankaSceneInfo> t_list = GetSceneList((int)info.GetLevel());
        for (int i = 0; i < t_list.Count; ++i) {
            if (t_list[i] == info) {
                return i;
            }
        }
        return 0;
    }

    //判断当前普通关卡是否需要红点
    public bool IsNeedRedPoint() {
        // With fewer than 18 entries in MapList, this returns true without checking any scene.
        if (MapList.Count < 18) {
            return true;
        }
        for (int i = 0; i < SceneList.Count; ++i) {
            if (SceneList[i] != null && SceneList[i].IsNeedRedPoint()) {
                return true;
            }
        }
        return false;
    }

    //判断章节普通关卡是否需要红点
    public bool IsNormalNeedRedPoint() {
        for (int i = 0; i < SceneList.Count; ++i) {
            // Skips null entries and checks only scenes whose quality is 1.
            if (SceneList[i] != null && SceneList[i].quality == 1 && SceneList[i].IsNeedRedPoint()) {
                return true;
            }
        }
        return false;
    }

    //判断章节精英关卡是否需要红点
    public bool IsHardNeedRedPoint() {
        for (int i = 0; i < SceneList.Count; ++i) {
            // Same as IsNormalNeedRedPoint, but for scenes whose quality is 2.
            if (SceneList[i] != null && SceneList[i].quality == 2 && SceneList[i].IsNeedRedPoint()) {
                return true;
            }
        }
        return false;
    }

}
