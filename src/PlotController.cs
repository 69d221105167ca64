/*
 * Tracks the story-plot state of a stage battle and drives the plot panel. JudgePlayPlot and
 * PlaySpecialPlot look up PlotPool entries by the current map id and time id, then open or
 * configure PlotPanel. AddFriend and AddEnemy each build one ship from the current map's
 * $-separated id lists and hand it to a join coroutine of the panel. FriendId and isAddEnemy limit
 * each of these to once per stage. GuankaEnd resets that state for the next stage.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 关卡剧情控制器
/// </summary>
public class PlotController : IHandler
{
    //是否正在播放剧情
    public bool PlayPlot;
    public int CurPlotId;
    public int CurStep;
    //1开场剧情 2时间剧情
    public int CurTimeId = 1;
    //非0时播放固定剧情
    public int FixId;
    public int StopPlotId;
    //已加入战斗的友军战舰
    public int FriendId;
    bool isAddEnemy;
    bool initFinish;

    GuankaController guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }

    WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.PLOT;
    }

    public void Init(Player oPlayer)
    {
        initFinish = true;
    }

    public bool IsEnd()
    {
        return initFinish;
    }

    /// <summary>
    /// 当前关卡的友军战舰（friendShipIds以$分隔，至少一项）
    /// </summary>
    public List<int> Axis_FriendShip_IDs
    {
        // SplitIds never returns an empty list, so element [0] always exists; a 0 there means the
        // map has no friend ship.
        get { return SplitIds(guankaController.CurrentMapInfo != null ? guankaController.CurrentMapInfo.friendShipIds : null); }
    }

    List<int> SplitIds(string str)
    {
        List<int> ids = new List<int>();
        // Parts that do not parse are skipped. Example: "12$x$34" gives [12, 34], while an empty
        // or null string gives [0].
        foreach (string s in (str ?? string.Empty).Split('$'))
        {
            int id;
            if (int.TryParse(s, out id))
            {
                ids.Add(id);
            }
        }
        if (ids.Count == 0)
        {
            ids.Add(0);
        }
        return ids;
    }

    int MapId
    {
        get
        {
            BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
            // The map id is 0 outside stage mode or when there is no current map.
            return battleController.battleMode != BattleMode.GUANKA || guankaController.CurrentMapInfo == null ? 0 : guankaController.CurrentMapInfo.id;
        }
    }

    public bool IsHavePlot()
    {
        return PlotPool.GetInfo(MapId, 1) != null;
    }

    /// <summary>
    /// 该句是否由玩家说
    /// </summary>
    public bool GetWordTeam(int step)
    {
        // Reads the open panel's current dialogue, so PlotPanel must exist and step must be within
        // Dialogue_List.
        return PlotPanel.GetInstance().Info.Dialogue_List[step].Team == 0;
    }

    /// <summary>
    /// 有该时间的剧情则打开剧情面板
    /// </summary>
    public IEnumerator JudgePlayPlot(int timeId)
    {
        // Nothing here runs until the enumerator is iterated, for example by StartCoroutine.
        if (PlotPool.GetInfo(MapId, timeId) != null)
        {
            CurTimeId = timeId;
            FixId = 0;
            PlayPlot = true;
            PanelManager.GetInstance().ShowPanel(Config.PlotPanel, false, true);
        }
        yield break;
    }

    /// <summary>
    /// 关卡有第二段剧情时，在战斗结束前播放
    /// </summary>
    public IEnumerator PlaySpecialPlot()
    {
        // Waits one frame at a time until the plot panel exists.
        while (PlotPanel.GetInstance() == null)
        {
            yield return null;
        }
        PlotInfo first = PlotPool.GetInfo(MapId, 1);
        // This is a reference comparison: it is true when the time-2 entry is a different object
        // from the time-1 entry, and false when both are null.
        PlotPanel.GetInstance().EndEarly = PlotPool.GetInfo(MapId, 2) != first;
        PlotPanel.GetInstance().CanHelp = Axis_FriendShip_IDs[0] != 0;
    }

    /// <summary>
    /// 我方全灭时友军加入，返回是否加入
    /// </summary>
    public bool AddFriend()
    {
        int id = Axis_FriendShip_IDs[0];
        // Comparing with FriendId lets a given friend join only once, until GuankaEnd sets
        // FriendId back to 0.
        if (id == 0 || FriendId == id || PlotPanel.GetInstance() == null)
        {
            return false;
        }
        FriendId = id;
        AbsWarship ship = warshipController.NewWarShip(id, null, null);
        ship.GetUnitCollection().InitDefaultUnit();
        GameManager.GetInstance().StartCoroutine(PlotPanel.GetInstance().ShipJionFight(ship));
        return true;
    }

    /// <summary>
    /// 敌方援军加入（关卡的第一艘敌舰）
    /// </summary>
    public void AddEnemy()
    {
        // Uses the map's first enemy id; SplitIds turns a missing or unparsable list into 0, which
        // the next check rejects.
        int id = SplitIds(guankaController.CurrentMapInfo.enemyShipIds)[0];
        if (isAddEnemy || id == 0 || PlotPanel.GetInstance() == null)
        {
            return;
        }
        isAddEnemy = true;
        AbsWarship ship = warshipController.NewWarShip(id, null, null);
        ship.GetUnitCollection().InitDefaultUnit();
        ship.IsEnemy = true;
        GameManager.GetInstance().StartCoroutine(PlotPanel.GetInstance().EnemyShipJionFight(ship));
    }

    /// <summary>
    /// 剧情赠送的战舰由服务器发放，重新拉取战舰列表
    /// </summary>
    public void GetPlayerShip()
    {
        WarshipAction.GetInstance().ApplyWarships();
    }

    public void GetPlayerSecondShip()
    {
        WarshipAction.GetInstance().ApplyWarships();
    }

    public void GetFriendShip()
    {
        WarshipAction.GetInstance().ApplyWarships();
    }

    /// <summary>
    /// 关卡结束，复位剧情状态
    /// </summary>
    public void GuankaEnd()
    {
        // Clearing FriendId and isAddEnemy lets the friend and the enemy reinforcement join again
        // in the next stage.
        PlayPlot = false;
        CurStep = 0;
        CurTimeId = 1;
        FixId = 0;
        FriendId = 0;
        isAddEnemy = false;
    }
}
