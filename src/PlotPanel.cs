/*
 * Drives scripted dialogue during a battle. StartPlot pauses the fight and shows the first line,
 * each click moves on through ShowNext, and the last line calls StopPlot, which resumes the battle
 * and may end it through SpecialEvent. Update watches the remaining battle time to start timed
 * plots. After a ship joins, Update also swings the detached camera toward that ship and then
 * hands it back to its rig. The dialogue shown depends on the plot controller's FixId, CurTimeId
 * and CurStep and on the battle mode, and the Info property reads these afresh on every access.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlotPanel : BasePanel
{
    public PlotItem Other_Word; //其他说话脚本
    public PlotItem player_Word;//玩家说话脚本
    /// <summary>
    /// 是否在开始战斗前结束
    /// </summary>
    public bool EndEarly;
    /// <summary>
    /// Set in both Awake and Start, so GetInstance returns null only before the panel has awakened.
    /// </summary>
    private static PlotPanel instance;
    private Transform Target;
    /// <summary>
    /// Countdown for the camera glide. t_moveTime stays fixed, so 1 - MoveTime / t_moveTime rises
    /// from 0 to 1 as MoveTime drops.
    /// </summary>
    private float MoveTime = 3.0f;
    private float t_moveTime = 3.0f;
    /// <summary>
    /// Set once a joining ship becomes Target, and cleared when LookTime runs out and the camera is
    /// reattached.
    /// </summary>
    private bool CanLook = false;
    private bool CameraCanMove = false;
    /// <summary>
    /// 战损后是否触发援护剧情
    /// </summary>
    public bool CanHelp = false;
    /// <summary>
    /// How long the camera stays on Target after the glide ends. The join coroutines reset it to 5.
    /// </summary>
    private float LookTime = 4.0f;
    private float t_lookTime = 4.0f;
    public enum LookType
    {
        Friend = 1,
        Enemy = 2,
    }
    public LookType lookType = LookType.Enemy;
    /// <summary>
    /// Path root positions recorded by the join coroutines. Update places the camera at a fixed
    /// offset from them.
    /// </summary>
    private Vector3 FriendPos;
    private Vector3 EnemyPos;
    /// <summary>
    /// 时间剧情时间判断
    /// </summary>
    private bool JudgeTime = true;
    public static PlotPanel GetInstance()
    {
        return instance;
    }
    /// <summary>
    /// Each handler getter looks the handler up again on every access, so it always reflects the
    /// current player.
    /// </summary>
    PlotController plotController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;
        }
    }
    GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }
    ShipController shipController
    {
        get
        {
            return ShipController.Instance;
        }
    }
    GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }
    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }
    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        instance = this;
        // Runs on GameManager rather than on this component, so the coroutine does not depend on
        // this panel's active state.
        GameManager.GetInstance().StartCoroutine(StartPlot());
    }
    void Update()
    {
        // Each timed trigger sets CurTimeId to 2 before ContinuePlot so that Info selects time id
        // 2, then clears its flag so it fires once. Demo battles trigger at 60 seconds left.
        if (JudgeTime && battleController.battleMode == BattleMode.FightDemo && battleController.remainingTime.currentTime <= 60.0f)
        {
            plotController.CurTimeId = 2;
            ContinuePlot();
            JudgeTime = false;
        }
        // Stage battles flagged EndEarly start the same time id 2 plot at 40 seconds left.
        if(EndEarly && battleController.battleMode == BattleMode.GUANKA && battleController.remainingTime.currentTime <= 40.0f)
        {
            plotController.CurTimeId = 2;
            ContinuePlot();
            EndEarly = false;
        }
        if (CanLook && Target != null)
        {
            // LookAt runs every frame while looking, so the camera keeps facing the ship as it
            // moves.
            CameraControl.Instance.transform.LookAt(Target);
            if (MoveTime > 0)
            {
                MoveTime -= Time.deltaTime;
                // Once the parent is cleared, localPosition is a world position during the glide.
                CameraControl.Instance.transform.parent = null;
                Transform curCamera = CameraControl.Instance.gameObject.transform;
                // Worked example of the lerp factor: with t_moveTime 3 and 1.5 seconds left, 1 -
                // 1.5/3 = 0.5. Each frame lerps from the current position, so the camera eases in
                // and arrives when the factor reaches 1.
                if(lookType == LookType.Enemy)
                    curCamera.localPosition = Vector3.Lerp(curCamera.localPosition, new Vector3(EnemyPos.x + 50f, 28, EnemyPos.z - 200), 1f - MoveTime / t_moveTime);
                else
                    curCamera.localPosition = Vector3.Lerp(curCamera.localPosition, new Vector3(FriendPos.x - 60, 28, FriendPos.z + 212), 1f - MoveTime / t_moveTime);
            }
            else if (BattleController.gameState == FightStatus.Battle)
            {
                // The hold only counts down while the battle state is Battle, so a paused fight
                // keeps the camera on the ship.
                if (LookTime > 0) LookTime -= Time.deltaTime;
                else
                {
                    // Reattaches to moveObj before MoveFitCameraPos returns the camera to its
                    // normal place. FixId goes back to 0 so Info falls back to time-based scripts.
                    CameraControl.Instance.transform.parent = CameraControl.Instance.moveObj.transform;
                    CanLook = false;
                    GameManager.GetInstance().StartCoroutine(CameraControl.Instance.MoveFitCameraPos(2f));
                    plotController.FixId = 0;
                }
            }
        }
        // Calls AddEnemy once, at 70 seconds left in a stage battle, and only after the ship
        // controller reports isInitEnd.
        if(CanHelp && battleController.battleMode == BattleMode.GUANKA && battleController.remainingTime.currentTime <= 70.0f && shipController.isInitEnd)
        {
            plotController.AddEnemy();
            CanHelp = false;
        }
    }

    /// <summary>
    /// 获得剧情信息
    /// </summary>
    public PlotInfo Info
    {
        get
        {
            // FixId 0 means a time-based script: demo battles use map id 0, stages use the current
            // map id, and both are keyed by CurTimeId. A nonzero FixId selects that script with
            // time id 2, for example 10002 as set by ShipJionFight.
            if(plotController.FixId == 0)
            {
                if(battleController.battleMode == BattleMode.FightDemo)
                {
                    return PlotPool.GetInfo(0, plotController.CurTimeId);
                }
                else
                {
                    return PlotPool.GetInfo(guankaController.CurrentMapInfo.id, plotController.CurTimeId);
                }
            }
            else
            {
                return PlotPool.GetInfo(plotController.FixId, 2);
            }
        }
    }

    /// <summary>
    /// 下一条对话
    /// </summary>
    public void ShowNext()
    {
        // Reaching the last index ends the plot instead of advancing. ContinuePlot sets CurStep to
        // -1, so the first call shows index 0. With an empty list, -1 already equals Count - 1 and
        // the plot stops at once.
        if (plotController.CurStep == Info.Dialogue_List.Count - 1)
        {
            StopPlot();
        }
        else
        {
            // Only a CurStep past the last index reaches the else branch, which moves to the next
            // CurPlotId and starts again at step 0.
            if (plotController.CurStep < Info.Dialogue_List.Count - 1)
            {
                plotController.CurStep++;
            }
            else
            {
                plotController.CurPlotId++;
                plotController.CurStep = 0;
            }
            // GetWordTeam chooses which bubble speaks. The other bubble is hidden and both icons
            // are cleared before the line is set, so no previous portrait lingers.
            if (plotController.GetWordTeam(plotController.CurStep))
            {
                player_Word.gameObject.SetActive(true);
                Other_Word.gameObject.SetActive(false);
                ClearIcon();
                player_Word.SetItemValue(Info.Dialogue_List[plotController.CurStep]);
            }
            else
            {
                Other_Word.gameObject.SetActive(true);
                player_Word.gameObject.SetActive(false);
                ClearIcon();
                Other_Word.SetItemValue(Info.Dialogue_List[plotController.CurStep]);

            }
        }
    }

    public void ClickOn()
    {
        // Clicks are ignored while the panel's open or close animation is playing.
        if (GetComponent<Animation>().isPlaying)
            return;
        else
            ShowNext();
    }

    public void ClearIcon()
    {
        // Empties both portraits: SetIcon receives an empty name and -1 values, then the url and
        // the texture are also cleared.
        player_Word.Icon.SetIcon(string.Empty, -1, -1, -1, -1, -1);
        Other_Word.Icon.SetIcon(string.Empty, -1, -1, -1, -1, -1);
        player_Word.Icon.url = string.Empty;
        Other_Word.Icon.url = string.Empty;
        player_Word.Icon.icon.mainTexture = null;
        Other_Word.Icon.icon.mainTexture = null;
    }
    /// <summary>
    /// 结束剧情表现
    /// </summary>
    public void StopPlot()
    {
        // The battle resumes and the close animation starts before the bubbles hide. The camera
        // intro runs only after a CurTimeId 1 plot with no fixed script.
        battleController.ContinueBattle();
        animation.Play("EndPolt");
        player_Word.gameObject.SetActive(false);
        Other_Word.gameObject.SetActive(false);
        ClearIcon();
        if (plotController.CurTimeId == 1 && plotController.FixId == 0)
        {
            GameManager.GetInstance().StartCoroutine(CameraControl.Instance.StartCamera());
        }
        // StartCoroutine runs SpecialEvent synchronously up to its first yield, so its Info check
        // still sees the current FixId before the next line resets it.
        PanelManager.GetInstance().StartCoroutine(SpecialEvent());
        plotController.FixId = 0;
        StartCoroutine(ShowCaptainIcon());
    }
	public IEnumerator ShowCaptainIcon()
	{
		// Waits one frame at a time until the close animation stops, then shows the captain icon
		// again and refreshes FightPanel.
		while (this.gameObject != null && this.animation != null && this.animation.isPlaying)
		{
			yield return 1;
		}
		FightPanel.GetInstance().captainIconAni.gameObject.SetActive(true);
		FightPanel.GetInstance().Refresh();

	}

    /// <summary>
    /// 开始剧情表现
    /// </summary>
	public IEnumerator StartPlot()
	{
        // Waits for FightPanel to exist, because the captain icon lives on it.
        while(FightPanel.GetInstance() == null)
        {
            yield return null;
        }
        if (FightPanel.GetInstance().captainIconAni)
        {
            FightPanel.GetInstance().captainIconAni.gameObject.SetActive(false);
        }
		// After one second the panel opens, the battle pauses, and step 0 is shown directly
		// instead of through ShowNext.
		yield return new WaitForSeconds(1.0f);
		animation.Play("StartPolt");
        battleController.StopBattle();
        plotController.CurStep = 0;
        if(plotController.GetWordTeam(plotController.CurStep))
        {
            ClearIcon();
            player_Word.gameObject.SetActive(true);
            Other_Word.gameObject.SetActive(false);
            player_Word.SetItemValue(Info.Dialogue_List[plotController.CurStep]);
        }
        else
        {
            ClearIcon();
            player_Word.gameObject.SetActive(false);
            Other_Word.gameObject.SetActive(true);
            Other_Word.SetItemValue(Info.Dialogue_List[plotController.CurStep]);
        }
        yield break;
    }

    /// <summary>
    /// 时间剧情
    /// </summary>
    public void ContinuePlot()
    {
        // Reopens the panel mid-battle. CurStep is set to -1 so that ShowNext shows step 0.
        if(FightPanel.GetInstance() != null)
        {
            FightPanel.GetInstance().captainIconAni.gameObject.SetActive(false);
        }
        animation.Play("StartPolt");
        gameObject.SetActive(true);
        battleController.StopBattle();
        plotController.CurStep = -1;
        ShowNext();
    }

    public IEnumerator SpecialEvent()
    {
        BattleController battle = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        // Acts only on time id 2 plots. In modes other than the demo battle the closing lines end
        // the battle as won (the stage's scripted end). The demo ends only when the last line was
        // reached: it ends the battle, clears ships, unloads panels, sends a system point, shows
        // CreatePlayerPanel and loads the Login scene.
        if (plotController.CurTimeId != 2) yield break;
        if (battle.battleMode == BattleMode.FightDemo)
        {
            if (plotController.CurStep == Info.Dialogue_List.Count - 1)
            {
                battle.EndBattle();
                warshipController.ClearAllShip();
                ToScene.GetInstance().ReadyShowScene();
                // The panel unload is awaited before CreatePlayerPanel is shown, and the scene
                // load is awaited last.
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(162, "DEMO_BATTLE_END"));
                PanelManager.GetInstance().ShowPanel(Config.CreatePlayerPanel, false, false);
                ToScene.GetInstance().ShowToScene(true);
                yield return Application.LoadLevelAsync("Login");
                yield break;
            }
        }
        else
        {
            battle.IsWin = true;
            battle.EndBattle();
        }
    }

    /// <summary>
    /// Waits 5 seconds, then starts fixed plot 10002. It builds a path rooted 400 units right of
    /// the camera and 400 back, with nodes along z -170, spawns the friendly ship on that path, and
    /// aims the camera at it. It then checks every 0.1 seconds until rageValue reaches 1000, and
    /// only then starts the UseSkill2 guide.
    /// </summary>
    public IEnumerator ShipJionFight(AbsWarship warship)
    {
        yield return new WaitForSeconds(5f);
        plotController.FixId = 10002;
        instance.ContinuePlot();
        MoveTime = 3.0f;
        LookTime = 5.0f;
        Vector3 t_pos = CameraControl.Instance.transform.position;
        GameObject FriendPath = new GameObject("FriendPath");
        MovePath path = new GameObject("child").AddComponent<MovePath>();
        path.transform.parent = FriendPath.transform;
        FriendPath.transform.position = new Vector3(t_pos.x + 400, 0, t_pos.z - 400);
        path.pathNode.Add(new Vector3(t_pos.x + 400, 0, -170));
        path.pathNode.Add(new Vector3(t_pos.x + 400, 0, -170));
        path.pathNode.Add(new Vector3(9000, 0, -170));
        // Update places the camera at x - 60 and z + 212 from this root when lookType is Friend.
        FriendPos = FriendPath.transform.position;
        lookType = LookType.Friend;
        battleController.StopBattle();
        // Target is set only after AddMyShip finishes, so the camera glide in Update starts only
        // once the ship exists.
        yield return GameManager.GetInstance().StartCoroutine(shipController.AddMyShip(warship, FriendPath.transform));
        GameObject shipObj = shipController.GetShip(warship.id).gameObject;
        Target = shipObj.transform;
        CanLook = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
        FightPanel.GetInstance().GuideBtn_list[0] = null;
        FightPanel.GetInstance().GuideBtn_list[1] = null;
        while(warship.rageValue < 1000)
        {
            yield return new WaitForSeconds(0.1f);
        }
        guideController.DoGuide(GuideType.UseSkill2);
    }

    /// <summary>
    /// Works like the friendly join but with no delay, plot or guide. The path starts 260 units
    /// right of the camera at z 750, is turned 180 degrees and runs to z 150. The ship takes team
    /// slot 4. Update picks its camera offset from lookType, which each join coroutine sets.
    /// </summary>
    public IEnumerator EnemyShipJionFight(AbsWarship warship)
    {
        MoveTime = 3.0f;
        LookTime = 5.0f;
        Vector3 t_pos = CameraControl.Instance.transform.position;
        GameObject EnemyPath = new GameObject("EnemyPath");
        MovePath path = new GameObject("child").AddComponent<MovePath>();
        path.transform.parent = EnemyPath.transform;
        EnemyPath.transform.position = new Vector3(t_pos.x + 260, 0, 750);
        EnemyPath.transform.localEulerAngles = new Vector3(0, 180, 0);
        path.pathNode.Add(new Vector3(t_pos.x + 260, 0, 750));
        path.pathNode.Add(new Vector3(t_pos.x + 260, 0, 150));
        path.pathNode.Add(new Vector3(9050, 0, 150));
        warship.posInTeam = 4;
        EnemyPos = EnemyPath.transform.position;
        lookType = LookType.Enemy;
        battleController.StopBattle();
        yield return GameManager.GetInstance().StartCoroutine(shipController.AddEnemyShip(warship, EnemyPath.transform));
        GameObject shipObj = shipController.GetShip(warship.id).gameObject;
        Target = shipObj.transform;
        CanLook = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
