/*
 * Keeps the ship factory state for one player: factory levels, blueprint ownership and blueprint
 * draw data. Each Apply method forwards a request to ShipFactoryAction, and the matching On
 * method, called with the reply, stores the data and usually refreshes the current panel. The
 * fight flow runs from selectFactoryData through ApplyFactoryFight, then OnApplyFactoryFight
 * builds the enemy fleet and starts the battle, then ApplyEndFactoryFight reports the outcome and
 * OnApplyEndFactoryFight shows the balance panel. Blueprint ownership lives in one
 * WarshipConvertData per table entry, created in Init. The query and red point methods filter
 * those entries by star, and star 6 stands for the LCARRIER type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipFactoryController : IHandler
{
    /// <summary>
    /// One shared result object; each OnApplyDrawBlueMap overwrites its level, dictionary and item
    /// list.
    /// </summary>
    public DrawBlueMapResult drawBlueMapResult = new DrawBlueMapResult();
    /// <summary>
    /// 造船数据
    /// </summary>
    private List<BattleShipFactoryData> shipFactoryDataList = new List<BattleShipFactoryData>();
    /// <summary>
    /// 图纸转换数据
    /// </summary>
    private List<WarshipConvertData> blueMapConvertDataList = new List<WarshipConvertData>();
    /// <summary>
    /// 造船敌舰队数据
    /// </summary>
    private List<AbsWarship> enemyShipList = new List<AbsWarship>();
    /// <summary>
    /// 玩家已有战船图纸 id列表
    /// </summary>
    private List<ushort> playerBlueMapIdList = new List<ushort>();
    /// <summary>
    /// 抽蓝图数据
    /// </summary>
    private List<DrawBlueMapData> drawBlueMapDataList = new List<DrawBlueMapData>();
    /// <summary>
    /// 战斗数据
    /// </summary>
    public BattleShipFactoryData selectFactoryData;
    /// <summary>
    /// 造船战斗结果
    /// </summary>
    public FactoryFightResult fightResult;

    public List<FactoryFightResult> ResultList = new List<FactoryFightResult>();
    /// <summary>
    /// 当前蓝图id
    /// </summary>
    public ushort lightBlueMapId;

    /// <summary>
    /// Must be set before ApplyDrawBlueMap or OnApplyDrawBlueMap runs, since both dereference it.
    /// </summary>
    public DrawBlueMapData selectDrawMapData;
    private bool isInitFinish = false;

    public ushort curSelectShipID = 0;

    #region 基本服务
    public ShipFactoryController()
    {

    }

    public HandlerType GetHanderType()
    {
        return HandlerType.ShipFactory;
    }

    /// <summary>
    /// Builds one entry per blueprint table value, in the dictionary's enumeration order, all
    /// starting as not owned; IsHave changes only when server replies arrive.
    /// </summary>
    public void Init(Player oPlayer)
    {
        Dictionary<ushort, WarshipConvertInfo> shipInfo = BattleShipFactoryPool.GetFactoryBlueMapTable();
        foreach (WarshipConvertInfo info in shipInfo.Values)
        {
            WarshipConvertData data = new WarshipConvertData();
            data.blueMapId = info.blueprintId;
            this.blueMapConvertDataList.Add(data);
        }
        // IsEnd reports false until this point.
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return this.isInitFinish;
    }
    #endregion
    #region 请求造船数据
    public void ApplyShipFactoryData()
    {
        ShipFactoryAction.GetInstance().ApplyShipFactoryData();
    }
    //造船数据列表
    public void OnApplyShipFactoryData(List<BattleShipFactoryData> list)
    {
        // Stores the given list reference itself, so later changes to that list show up here.
        shipFactoryDataList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region 造船 挑战
    /// <summary>
    /// Requires selectFactoryData; its level picks the factory stage to fight.
    /// </summary>
    public void ApplyFactoryFight()
    {
        MusicManager.instance.Play(AudioConfig.UI_BattleBegin, null);
        ShipFactoryAction.GetInstance().ApplyFactoryFight(this.selectFactoryData.level);
    }
    //造船 挑战
    public void OnApplyFactoryFight(byte factoryLv)
    {
        // Cleared first so repeated fights do not pile enemies onto the previous fleet.
        this.enemyShipList.Clear();
        List<ushort> enemyShipIdList = this.selectFactoryData.battleShipFactoryInfo.GetEnemyShipIdList();
        for (int i = 0; i < enemyShipIdList.Count; i++)
        {
            // Enemy ships come from the stage's id list, in order, and each gets default units.
            AbsWarship warship = this.warshipController.NewWarShip(enemyShipIdList[i], null, null);
            warship.GetUnitCollection().InitDefaultUnit();
            warship.posInTeam = i;
            if (i == 0)
            {
                // Only the first ship, at position 0, is made the flagship.
                warship.SetFlagShip(true);
            }
            // A ship whose info yields no officer fights without a captain.
            Officer captain = this.captainController.NewOfficerByInfo(warship.warshipInfo);
            if (captain != null)
            {
                warship.SetCaptain(captain);
            }
            this.enemyShipList.Add(warship);
        }
        // The mode is set before StartBattle so the battle starts in ship factory mode.
        battleController.battleMode = BattleMode.ShipFactory;
        battleController.StartBattle();
    }
    #endregion
    #region 战斗结果
    public void ApplyEndFactoryFight(bool isWin)
    {
        if (isWin)
        {
            // Both branches report selectFactoryData.level, so the selection must not change
            // during the fight.
            ShipFactoryAction.GetInstance().ApplyFightWin(this.selectFactoryData.level);
        }
        else
        {
            ShipFactoryAction.GetInstance().ApplyFightFail(this.selectFactoryData.level);
        }
    }
    public void OnApplyEndFactoryFight(FactoryFightResult result)
    {
        // Stored before the balance panel opens, so the panel can read fightResult.
        this.fightResult = result;
        PanelManager.GetInstance().ShowPanel(Config.FactoryFightBalancePanel, false, true);
    }
    #endregion
    #region 转换图纸
    public void ApplyPlayerBlueMapList()
    {
        ShipFactoryAction.GetInstance().ApplyPlayerBlueMapList();
    }
    //战船转换 玩家已有战船图纸 id 列表
    public void OnApplyPlayerBlueMapList(List<ushort> playerBlueMapIdList)
    {
        // Only sets owned flags to true; entries owned before but missing from the new list keep
        // IsHave true.
        this.playerBlueMapIdList = playerBlueMapIdList;
        foreach (WarshipConvertData data in this.blueMapConvertDataList)
        {
            if (playerBlueMapIdList.Contains(data.blueMapId))
            {
                data.IsHave = true;
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    #region 兑换图纸
    public void ApplyConvertBlueMap(ushort blueMapId)
    {
        ShipFactoryAction.GetInstance().ApplyConvertBlueMap(blueMapId);
    }
    //兑换图纸 返回
    public void OnApplyConvertBlueMap(ushort blueMapId)
    {
        // Conversion reuses the research path, so the converted blueprint also becomes
        // lightBlueMapId and is marked owned.
        this.OnApplyDevBlueMap(blueMapId);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region 建造
    public void ApplyBuildShip(ushort blueMapId,byte isDim)
    {
        ShipFactoryAction.GetInstance().ApplyBuildShip(blueMapId,isDim);
    }
    public void OnApplyBuildShip(ushort blueMapId)
    {
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region 研究
    public void ApplyDevBlueMap(ushort blueMapId)
    {
        ShipFactoryAction.GetInstance().ApplyDevBlueMap(blueMapId);
    }
    //研究已有战船图纸
    public void OnApplyDevBlueMap(ushort blueMapId)
    {
        // If no entry has this id, only lightBlueMapId changes.
        this.lightBlueMapId = blueMapId;
        foreach (WarshipConvertData data in this.blueMapConvertDataList)
        {
            if (data.blueMapId == blueMapId)
            {
                data.IsHave = true;
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #endregion
    #region 抽取蓝图
    public void ApplyDrawBlueMapData()
    {
        ShipFactoryAction.GetInstance().ApplyDrawBlueMapData();
    }
    //抽取蓝图的基本数据
    public void OnApplyDrawBlueMapData(List<DrawBlueMapData> list)
    {
        this.drawBlueMapDataList = list;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region 抽取蓝图 操作
    /// <summary>
    /// Sends draw type 1 for a single draw or 10 for ten draws, at the selected draw level.
    /// </summary>
    public void ApplyDrawBlueMap(bool isTen)
    {
        byte type = 1;
        if (isTen)
        {
            type = 10;
        }
        ShipFactoryAction.GetInstance().ApplyDrawBlueMap(this.selectDrawMapData.level, type);
    }
    // 抽取蓝图
    public void OnApplyDrawBlueMap(byte level,Dictionary<byte,ushort> perFectFailDic,List<DrawResultItemData> list,byte freeTime)
    {
        // The new free count is written to every list entry of that level and to the selected
        // data, which may be a separate object.
        foreach (DrawBlueMapData data in this.drawBlueMapDataList)
        {
            if (data.level == level)
            {
                data.freeTime = freeTime;
            }
        }
        this.selectDrawMapData.freeTime = freeTime;
        this.drawBlueMapResult.level = level;
        this.drawBlueMapResult.perfectFailDic = perFectFailDic;
        this.drawBlueMapResult.resultItemDataList = list;
        // Drawn items are added to the local backpack right away, with false passed as the third
        // argument.
        foreach (DrawResultItemData reward in list)
        {
            this.backpackController.AddItem(reward.infoId, reward.itemCount, false);
        }
        // The result is shown only if the draw panel is open; otherwise it stays in
        // drawBlueMapResult.
        DrawBlueMapPanel panel = PanelManager.GetInstance().GetPanel(Config.DrawBlueMapPanel) as DrawBlueMapPanel;
        if (panel != null)
        {
            panel.ShowResult();
        }
    }
    #endregion
    #region 数据获取
    /// <summary>
    /// Stars 0 to 5 return entries of that star with LCARRIER excluded; 6 returns every LCARRIER
    /// entry whatever its star; anything above 6 returns an empty list. For example, star 2 gives
    /// the non-LCARRIER star-2 blueprints.
    /// </summary>
    public List<WarshipConvertData> GetWarshipConvertData(byte shipStar)
    {
        List<WarshipConvertData> list = new List<WarshipConvertData>();
        if (shipStar < 6)
        {
            foreach (WarshipConvertData data in this.blueMapConvertDataList)
            {
                if (data != null
                    && data.warshipConvertInfo != null
                    && data.warshipConvertInfo.warshipStar == shipStar
                    && data.warshipConvertInfo.warshipInfo.typeId != WarshipType.LCARRIER)
                {
                    list.Add(data);
                }
            }
        }
        else if (shipStar == 6)
        {
            foreach (WarshipConvertData data in this.blueMapConvertDataList)
            {
                if (data != null && data.warshipConvertInfo != null && data.warshipConvertInfo.warshipInfo.typeId == WarshipType.LCARRIER)
                {
                    list.Add(data);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the internal list itself, not a copy.
    /// </summary>
    public List<WarshipConvertData> GetWarshipConvertDataList()
    {
        return this.blueMapConvertDataList;
    }

    public int GetTotalFinishBlueMapCount()
    {
        int count = 0;

        foreach (WarshipConvertData data in this.blueMapConvertDataList)
        {
            if (data.IsHave)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Counts owned blueprints using the same star split as GetWarshipConvertData.
    /// </summary>
    public int GetFinishBlueMapCount(byte star)
    {
        int count = 0;
        if (star < 6)
        {
            foreach (WarshipConvertData data in this.blueMapConvertDataList)
            {
                if (data.warshipConvertInfo.warshipStar == star && data.IsHave && data.warshipConvertInfo.warshipInfo.typeId != WarshipType.LCARRIER)
                {
                    count++;
                }
            }
        }
        else if (star == 6)
        {
            foreach (WarshipConvertData data in this.blueMapConvertDataList)
            {
                if (data.IsHave && data.warshipConvertInfo.warshipInfo.typeId == WarshipType.LCARRIER)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public List<BattleShipFactoryData> GetShipFactoryDataList()
    {
        return this.shipFactoryDataList;
    }

    public List<AbsWarship> GetEnemyShipList()
    {
        return this.enemyShipList;
    }

    public List<DrawBlueMapData> GetDrawBlueMapDataList()
    {
        return this.drawBlueMapDataList;
    }

    /// <summary>
    /// Returns the first entry with the given level, or null if none matches.
    /// </summary>
    public DrawBlueMapData GetDrawBlueMapDataList(byte level)
    {
        foreach (DrawBlueMapData oData in this.drawBlueMapDataList)
        {
            if (oData.level == level)
            {
                return oData;
            }
        }
        return null;
    }
    #endregion
    #region 红点
    public bool IsNeedRedPoint()
    {
        bool isShow = false;
        // Nothing is flagged until the player reaches the level of open entry 22; the checks then
        // stop at the first one that returns true.
        if (GameManager.GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(22).lv)
        {//达到舰队改造条件
            isShow = IsNeedRedPointShipFactory();
            if (!isShow)
            {
                isShow = IsNeedRedPointDrawBlueMap();
            }
            if (!isShow)
            {
                isShow = IsNeedRedPointDrawBlueMap();
            }
            if (!isShow)
            {
                isShow = IsNeedRedPointWarshipConvert();
            }
        }
        return isShow;
    }

    /// <summary>
    /// True if any factory level entry reports a red point; false for an empty list.
    /// </summary>
    public bool IsNeedRedPointShipFactory()
    {
        for (int i = 0; i < this.shipFactoryDataList.Count; i++)
        {
            if (this.shipFactoryDataList[i].IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNeedRedPointDrawBlueMap()
    {
        for (int i = 0; i < this.drawBlueMapDataList.Count; i++)
        {
            if (this.drawBlueMapDataList[i].IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNeedRedPointWarshipConvert()
    {
        for (int i = 0; i < this.blueMapConvertDataList.Count; i++)
        {
            if (this.blueMapConvertDataList[i].IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the same star split as GetWarshipConvertData, so star 6 checks the LCARRIER entries.
    /// </summary>
    public bool IsNeedRedPointWarshipConvertByStar(byte star)
    {
        List<WarshipConvertData> list = this.GetWarshipConvertData(star);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].IsNeedRedPoint())
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    /// <summary>
    /// The blueprint list request goes out first and its reply arrives on its own; the coroutine
    /// only waits for the panel to open, then uses info.lv to switch on exactly one of toggles 0 to
    /// 5 and reruns the list check. An lv outside 0 to 5 leaves the toggles untouched.
    /// </summary>
    public IEnumerator ShowShipBlueMap(WarshipInfo info)
    {
        this.ApplyPlayerBlueMapList();
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ManagerBlueMapPanel, false, false));
        switch (info.lv)
        {
            case 0:
                ManagerBlueMapPanel.GetInstance().toggle0.value = true;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 1:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = true;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 2:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = true;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 3:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = true;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 4:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = true;
                ManagerBlueMapPanel.GetInstance().toggle5.value = false;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
            case 5:
                ManagerBlueMapPanel.GetInstance().toggle0.value = false;
                ManagerBlueMapPanel.GetInstance().toggle1.value = false;
                ManagerBlueMapPanel.GetInstance().toggle2.value = false;
                ManagerBlueMapPanel.GetInstance().toggle3.value = false;
                ManagerBlueMapPanel.GetInstance().toggle4.value = false;
                ManagerBlueMapPanel.GetInstance().toggle5.value = true;
                ManagerBlueMapPanel.GetInstance().OnCheckList();
                break;
        }
    }

    #region 助手
    /// <summary>
    /// Each helper looks the handler up on the player at every access; "as" gives null if the
    /// handler is some other type.
    /// </summary>
    private BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }
    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }
    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
    #endregion
}
/// <summary>
/// Holds one blueprint's owned flag and derives its research, build, conversion and red point
/// states from the backpack and warship handlers on each read.
/// </summary>
public class WarshipConvertData
{
    public ushort blueMapId = 0;
    private bool isHave = false;//玩家是否已获得此图纸


    /// <summary>
    /// Looked up from the pool on every access, so it is null if the id has no table entry.
    /// </summary>
    public WarshipConvertInfo warshipConvertInfo
    {
        get
        {
            return BattleShipFactoryPool.GetWarshipConvertInfo(this.blueMapId);
        }
    }

    public bool IsHave
    {
        get
        {
            return this.isHave;
        }
        set
        {
            this.isHave = value;
        }
    }
    public bool IsCanDev
    {
        get
        {
            // Researchable when the backpack holds an item whose id equals the blueprint id.
            if (this.backpackController.GetData(this.blueMapId) != null)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsCanBuild
    {
        get
        {
            // Buildable only while the player has no warship with the converted warship id.
            if (this.warshipController.GetWarship(this.warshipConvertInfo.warshipId) == null)
            {
                return true;
            }
            return false;
        }
    }
    public bool IsCanVoncert
    {
        get
        {
            BackpackData bData = this.backpackController.GetData(this.warshipConvertInfo.needPageId);
            // Needs at least needPageNum of the page item: with 30 needed, 30 pages pass and 29
            // fail.
            if (bData != null && bData.num >= this.warshipConvertInfo.needPageNum)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Flags a blueprint that could be researched but is not yet owned.
    /// </summary>
    public bool IsNeedRedPoint()
    {
        return this.IsCanDev && !this.IsHave;
    }

    #region 助手
    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    #endregion
}
/// <summary>
/// Holds one blueprint table row: the target warship, its star, the pages needed to convert it, and
/// the currencies added through AddCurrency.
/// </summary>
public class WarshipConvertInfo
{
    public ushort blueprintId = 0;
    public ushort warshipId = 0;
    public string warshipName;
    public byte warshipStar = 0;

    public ushort needPageId = 0;

    public ushort needPageNum = 0;

    public string buyNeedCurrencyTypeIds;

    public string buyNeedCurrencyNums;

    private List<Currency> currencyList = new List<Currency>();

    public WarshipInfo warshipInfo
    {
        get
        {
            return WarshipPool.GetWarshipInfo(this.warshipId);
        }
    }

    public void AddCurrency(Currency currency)
    {
        this.currencyList.Add(currency);
    }

    public List<Currency> GetCurrencyList()
    {
        return this.currencyList;
    }

    public string GetPageSpriteName()
    {
        // LCARRIER is checked before the star, so a carrier gets its own sprite whatever its star;
        // stars 0 to 5 each map to one name, and any other star gives an empty string.
        if (this.warshipInfo.typeId == WarshipType.LCARRIER)
        {
            return "P_lantutuzhi_xc7";
        }
        switch (this.warshipStar)
        {
            case 0: return "P_lantutuzhi_xc1";
            case 1: return "P_lantutuzhi_xc2";
            case 2: return "P_lantutuzhi_xc3";
            case 3: return "P_lantutuzhi_xc4";
            case 4: return "P_lantutuzhi_xc5";
            case 5: return "P_lantutuzhi_xc6";
        }
        return string.Empty;
    }

}
