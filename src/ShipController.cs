/*
 * Sets up and tracks the ships of one battle scene. Start reads each side's warships from the
 * battle controller's fight corps, spawns their models at the start transforms through AddMyShip
 * and AddEnemyShip, and then either starts plot playback or starts the camera and resumes the
 * battle. The live lists MyShip and EnemyShip are the shared state: DestroyMyShip and
 * DestroyEnemyShip move a ship into its dead list and start FightLose or FightWin when a side
 * becomes empty. Update ends the battle as a loss when the timer runs out, and closes a skill
 * phase whose caster has died. Other scripts reach this object through the static Instance set in
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipController : MonoBehaviour
{
    /// <summary>
    /// Live ships of the player's side, in spawn order; SetCameraTarget focuses on the first
    /// non-null entry.
    /// </summary>
    public List<WarShip> MyShip = new List<WarShip>();
    /// <summary>
    /// Ships moved out of MyShip by DestroyMyShip; DebugShipBlood still logs their hp.
    /// </summary>
    public List<WarShip> MyShipDead = new List<WarShip>();
    /// <summary>
    /// Live enemy ships, in spawn order; GetShip and GetAnotherShipAlive search this list after
    /// MyShip.
    /// </summary>
    public List<WarShip> EnemyShip = new List<WarShip>();
    public List<WarShip> EnemyShipDead = new List<WarShip>();
    //是否是播放录像
    public bool isTestPlayback = false;

    /// <summary>
    /// Set in Awake, so a later instance in the scene replaces an earlier one.
    /// </summary>
    public static ShipController Instance;
    public GameObject hudText;
    public GameObject hudNumText;

    public Transform myShipPosPool;
    /// <summary>
    /// Spawn points indexed by posInTeam, or by loop index modulo 5 in the test path. AddMyShip
    /// reads child 0 of each point as the ship's MovePath, so every point needs at least one child.
    /// </summary>
    public Transform[] MyShipStartPosList;
    public Transform enemyShipPosPool;
    public Transform[] EnemyShipStartPosList;
    //老的战斗视角用的坐标
    public Transform[] MyShipStartPosList2;
    public Transform[] EnemyShipStartPosList2;
    /// <summary>
    /// Set by AddMyShip when the warship reports IsFlagShip; it stays null if no ship does.
    /// </summary>
    public WarShip CommaderShip = null;

    /// <summary>
    /// Becomes true once every ship is spawned and the camera target is set, before any plot or
    /// start animation runs. In isTest mode it is set at once and no ships are loaded.
    /// </summary>
    public bool isInitEnd = false;   //是否初始化完成

    public GameObject bulletParent;//子弹号父节点
    public GameObject effectParent;//特效父节点

    public bool isTest;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Looked up on every access through the player's handler table; the as cast yields null if the
    /// BATTLE handler is not a BattleController.
    /// </summary>
    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }

    /// <summary>
    /// Runs as a coroutine so each model load finishes before the next ship is spawned, which keeps
    /// list order equal to corps order.
    /// </summary>
    IEnumerator Start()
    {
        // The battle is stopped before any ship exists; ContinueBattle near the end resumes it on
        // the no-plot branch.
        if (GameManager.GetInstance() != null)
            battleController.StopBattle();
        if (isTest)//测试相关
        {
            isInitEnd = true;
            yield break;
        }

        // With no GameManager the battle cannot be built, so the IsLand scene is loaded instead.
        if (GameManager.GetInstance() == null)
        {
            Application.LoadLevel("IsLand");
            yield break;
        }
        // The lists start empty so that MyShip[0] below refers to a ship added in this run.
        MyShip.Clear();
        EnemyShip.Clear();
        //只初始化一条船
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        // Test path builds one ship per side from the player's own warship list: entry 0 goes to
        // the self corps and entry 1 to the enemy corps, so that list needs at least two entries.
        if (GameManager.GetInstance().IsTest)
        {
            battleController.selfFightCorps.Clear();
            battleController.enemyFightCorps.Clear();

            //加载我方战船
            battleController.selfFightCorps.fightCorpsId = 1;
            for (int i = 0; i < 1; i++)
            {
                AbsWarship warship = warshipController.GetWarshipList(true)[i];
                warship.posInTeam = i;
                battleController.selfFightCorps.AddShip(warship);
                if (battleController.IsUseDefaultView())
                {
                    // i % 5 keeps the index within five spawn points; with i = 0 it picks point 0.
                    yield return StartCoroutine(AddMyShip(warship, MyShipStartPosList[i % 5]));
                }
                else
                {
                    yield return StartCoroutine(AddMyShip(warship, MyShipStartPosList2[i % 5]));
                }
            }
            MyShip[0].SetAsCommaderShip();

            //加载敌方战船
            battleController.enemyFightCorps.fightCorpsId = 1;

            //加载敌方战船
            for (int i = 1; i < 2; i++)
            {
                AbsWarship warship = warshipController.GetWarshipList(true)[i];
                warship.posInTeam = i;
                battleController.enemyFightCorps.AddShip(warship);
                if (battleController.IsUseDefaultView())
                {
                    yield return StartCoroutine(AddEnemyShip(warship, EnemyShipStartPosList[i % 5]));
                }
                else
                {
                    yield return StartCoroutine(AddEnemyShip(warship, EnemyShipStartPosList2[i % 5]));
                }
            }
            MyShip[0].SetAsCommaderShip();
            //测试相关代码
            //测试用
            foreach (AbsWarship warship in battleController.selfFightCorps.GetShipList())
            {
                // For each test ship, enter-scene spells fire first, then Balance(3), then
                // ReSetHp.
                warship.UseSpellByFightPhasic(SpellFightPhasic.EVENT_SHIP_ENTER_FIGHT_SCENE, null);
                warship.Balance(3);
                warship.ReSetHp();
            }

            //测试用
            foreach (AbsWarship warship in battleController.enemyFightCorps.GetShipList())
            {
                warship.UseSpellByFightPhasic(SpellFightPhasic.EVENT_SHIP_ENTER_FIGHT_SCENE, null);
                warship.Balance(3);
                warship.ReSetHp();
                //测试代码 测试AI
                warship.shipView.AoTuUseSpellAI = true;
            }
            //测试相关代码
        }
        else
        {
            //加战船
            foreach (AbsWarship warship in battleController.selfFightCorps.GetShipList())
            {
                if (battleController.IsUseDefaultView())
                {
                    // Normal path: each ship's own posInTeam picks its spawn point, so posInTeam
                    // must lie within the bounds of the chosen array.
                    yield return StartCoroutine(AddMyShip(warship, MyShipStartPosList[warship.posInTeam]));
                }
                else
                {
                    yield return StartCoroutine(AddMyShip(warship, MyShipStartPosList2[warship.posInTeam]));
                }
            }
            //加载敌方战船
            foreach (AbsWarship warship in battleController.enemyFightCorps.GetShipList())
            {
                if (battleController.IsUseDefaultView())
                {
                    yield return StartCoroutine(AddEnemyShip(warship, EnemyShipStartPosList[warship.posInTeam]));
                }
                else
                {
                    yield return StartCoroutine(AddEnemyShip(warship, EnemyShipStartPosList2[warship.posInTeam]));
                }
            }
        }

        // Names on the fight panel are hidden once all ships have been spawned; a missing panel is
        // skipped.
        FightPanel fightPanel = (FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel);
        if (fightPanel != null)
        {
            fightPanel.HideAllName();
        }

        SetCameraTarget();
        isInitEnd = true;

        PlotController plotController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;

        // Plot playback applies only in FightDemo or GUANKA mode. The FightDemo branch is empty,
        // and ContinueBattle is not called on either plot branch.
        if (plotController.IsHavePlot() && (battleController.battleMode == BattleMode.FightDemo || battleController.battleMode == BattleMode.GUANKA))
        {
            if (battleController.battleMode == BattleMode.GUANKA)
            {
                PanelManager.GetInstance().RefrushCurrentPanel();
                // Started on GameManager rather than on this component, so these coroutines keep
                // running even if this object is disabled or destroyed.
                GameManager.GetInstance().StartCoroutine(plotController.JudgePlayPlot(1));
                GameManager.GetInstance().StartCoroutine(plotController.PlaySpecialPlot());
            }
            else if (battleController.battleMode == BattleMode.FightDemo)
            {
            }
        }
        else
        {
            //没有剧情的情况
            if (!battleController.IsUseDefaultView())
            {
                // Only the non-default view plays the start-battle animation; the loop yields one
                // frame at a time until startBattleAni stops playing.
                yield return new WaitForSeconds(0.5f);
                FightPanel panel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
                if (panel != null)
                {
                    panel.ShowStartBattle();
                    while (panel.startBattleAni.isPlaying)
                    {
                        yield return 1;
                    }
                    panel.HideStartBattle();
                }
            }

            // Camera movement and ContinueBattle run only after any start animation has ended.
            StartCoroutine(CameraControl.Instance.StartCamera());//摄像机开始运动
            battleController.ContinueBattle();
        }

        // Runs on every path that reaches here, so in GUANKA mode with a plot the panel is
        // refreshed twice.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void Update()
    {
        if (BattleController.gameState == FightStatus.Battle)
        {
            // Time at or below zero counts as a loss. Demo mode skips the result and Test mode
            // only logs hp, but GameEnd and HUD cleanup run in every mode.
            if (battleController.remainingTime.currentTime <= 0)
            {
                Debug.Log("Game Over Lose");
                if (!GameManager.GetInstance().IsDemo)
                {
                    if (!GameManager.GetInstance().IsTest)
                    {
                        battleController.IsWin = false;
                        battleController.EndBattle();
                    }
                    else
                        DebugShipBlood();
                }

                CameraControl.Instance.GameEnd();
                DestroyAllBlood();
            }
        }

        if (BattleController.gameState == FightStatus.UseSkill)
        {
            if (battleController.curSpellShip != null)
            {
                if (battleController.curSpellShip.isDead)
                {
                    // A caster that dies mid-skill ends the skill phase, passing whether it
                    // belonged to the Self side together with isSpellView.
                    battleController.EndUseSkill(battleController.curSpellShip.warShip.team == FightCamp.Self, battleController.isSpellView);
                }
            }
        }
    }

    /// <summary>
    /// With no non-null ship in MyShip, the camera target is left unchanged.
    /// </summary>
    public void SetCameraTarget()
    {
        WarShip curShip = null;
        //设置相机
        for (int i = 0; i < MyShip.Count; i++)
        {
            if (MyShip[i] != null)
            {
                curShip = MyShip[i];
                break;
            }
        }
        if (curShip != null)
            CameraControl.Instance.SetFocusTarget(curShip);
    }

    /// <summary>
    /// Loads the prefab at Config.ShipPath plus the model name, places it at tTran, and wires it up
    /// as a Self ship. Init runs before the ship is added to MyShip and SetUI after it. A missing
    /// prefab only logs an error, so that ship is absent from MyShip.
    /// </summary>
    public IEnumerator AddMyShip(AbsWarship warship, Transform tTran)
    {
        ResGameObject resObj = new ResGameObject();

        //新建一艘船
        yield return StartCoroutine(ResManager.GetInstance().Load(Config.ShipPath + warship.GetModel(), resObj));
        GameObject shipObjPrb = resObj.obj as GameObject;

        // Auto-fight is stored per player under the player's id followed by "autoFight". A value
        // of 1 turns on automatic spell AI; any other value, including the default 0, turns it
        // off.
        int autoFight = PlayerPrefs.GetInt(GameManager.GetInstance().GetPlayer().id + "autoFight", 0);

        if (shipObjPrb != null)
        {
            GameObject shipObj = Instantiate(shipObjPrb, tTran.position, tTran.rotation) as GameObject;

            //call init();
            WarShip ship = shipObj.GetComponent<WarShip>();
            shipObj.GetComponent<ShipAI>().mainPath = tTran.GetChild(0).GetComponent<MovePath>();
            ship.SetTeam(FightCamp.Self);
            ship.SetBloodShow(hudText, hudNumText);
            ship.Init(warship);
            MyShip.Add(ship);
            ship.SetUI();
            if (warship.IsFlagShip())
                CommaderShip = ship;
            if (autoFight == 1)
                ship.AoTuUseSpellAI = true;
            else
                ship.AoTuUseSpellAI = false;
        }
        else
        {
            Debug.LogError("Not Find Model : " + warship.GetModel());
        }
    }

    /// <summary>
    /// Same flow as AddMyShip for the Enemy side, except that spell AI is always on and no
    /// commander is chosen.
    /// </summary>
    public IEnumerator AddEnemyShip(AbsWarship warship, Transform tTran)
    {
        ResGameObject resObj = new ResGameObject();

        //新建一艘船
        yield return StartCoroutine(ResManager.GetInstance().Load(Config.ShipPath + warship.GetModel(), resObj));
        GameObject shipObjPrb = resObj.obj as GameObject;

        if (shipObjPrb != null)
        {
            GameObject shipObj = Instantiate(shipObjPrb, tTran.position, tTran.rotation) as GameObject;

            WarShip ship = shipObj.GetComponent<WarShip>();
            shipObj.GetComponent<ShipAI>().mainPath = tTran.GetChild(0).GetComponent<MovePath>();
            ship.SetTeam(FightCamp.Enemy);
            ship.SetBloodShow(hudText, hudNumText);
            ship.Init(warship);
            EnemyShip.Add(ship);
            ship.SetUI();
            ship.AoTuUseSpellAI = true;
        }
        else
        {
            Debug.LogError("Not Find Model : " + warship.GetModel());
        }
    }

    //销毁自己方的船
    public void DestroyMyShip(WarShip target)
    {
        // Once either side is empty the result is already decided, so later deaths change no list
        // and start no second result coroutine.
        if (EnemyShip.Count == 0 || MyShip.Count == 0)//避免重复
            return;
        MyShip.Remove(target);
        MyShipDead.Add(target);
        PlotController plotController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;//剧情控制器
        // When the last player ship dies, AddFriend returning true cancels the loss. In GUANKA
        // mode, losing every ship while CurrentMapInfo is MapList[1] counts as a win; every other
        // case starts FightLose.
        if (MyShip.Count == 0)
        {
            if (plotController.AddFriend())
                return;
            if (battleController.battleMode == BattleMode.GUANKA)
            {
                GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
                if (guankaController.MapList.Count >= 2 && guankaController.CurrentMapInfo == guankaController.MapList[1])
                    GameManager.GetInstance().StartCoroutine(FightWin());
                else
                    GameManager.GetInstance().StartCoroutine(FightLose());
            }
            else
            {
                GameManager.GetInstance().StartCoroutine(FightLose());
            }
        }
     }

    /// <summary>
    /// Only ships still in the live lists lose their UI; ships in the dead lists are not touched.
    /// </summary>
    public void DeletAllUI()
    {
        foreach (var item in MyShip)
        {
            item.DelUI();
        }


        foreach (var item in EnemyShip)
        {
            item.DelUI();
        }
    }

    //销毁对方的船
    public void DestroyEnemyShip(WarShip target)
    {
        if (EnemyShip.Count == 0 || MyShip.Count == 0)//避免重复
            return;
        EnemyShip.Remove(target);
        EnemyShipDead.Add(target);
        // When the last enemy dies, a plot panel with CanHelp set gets one chance to add enemies
        // through AddEnemy. CanHelp is then cleared, so the next time the enemy side empties it
        // ends in FightWin.
        if (EnemyShip.Count == 0)
        {
            if (PlotPanel.GetInstance() != null && PlotPanel.GetInstance().CanHelp)
            {
                PlotController plotController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;
                plotController.AddEnemy();
                PlotPanel.GetInstance().CanHelp = false;
            }
            else
            {
                GameManager.GetInstance().StartCoroutine(FightWin());
            }
        }
    }

    /// <summary>
    /// After a 2 second wait, reports the loss. In GUANKA mode the map failure is sent first, with
    /// the map id cast to short. Then IsWin is set to false and the battle ends. Demo mode skips
    /// the report and Test mode logs hp instead.
    /// </summary>
    public IEnumerator FightLose()
    {
        yield return new WaitForSeconds(2);
        //继续某种操作
        Debug.Log("Game Over Lose");
        if (!GameManager.GetInstance().IsDemo)
        {
            if (!GameManager.GetInstance().IsTest)
            {
                if (battleController.battleMode == BattleMode.GUANKA)
                {
                    GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
                    GuankaAction.GetInstance().ApplyGuankaFail((short)guankaController.CurrentMapInfo.id);
                }
                battleController.IsWin = false;
                battleController.EndBattle();
            }
            else
                DebugShipBlood();
        }
        CameraControl.Instance.GameEnd();
        DestroyAllBlood();
    }

    public IEnumerator FightWin()
    {
        // The timer is stopped at once, before the one-second wait.
        battleController.remainingTime.Stop = true;
        yield return new WaitForSeconds(1);
        //继续某种操作
        Debug.Log("Game Over Win");
        if (!GameManager.GetInstance().IsDemo)
        {
            if (!GameManager.GetInstance().IsTest)
            {
                PlotController plot = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;

                if (battleController.battleMode == BattleMode.GUANKA)
                {
                    plot.GuankaEnd();
                }
                battleController.IsWin = true;
                // While PlayPlot is true, IsWin is still set but EndBattle is not called here.
                if (!plot.PlayPlot)
                    battleController.EndBattle();
            }
            else
            {
                DebugShipBlood();
            }
        }
        CameraControl.Instance.GameEnd();
        DestroyAllBlood();
    }

    /// <summary>
    /// Logs current hp for live enemy ships, live player ships, then dead player and dead enemy
    /// ships. Test mode calls it in place of ending the battle.
    /// </summary>
    private void DebugShipBlood()
    {
        for (int i = 0; i < EnemyShip.Count; i++)
        {
            Debug.LogWarning(EnemyShip[i].name + " Blood = " + EnemyShip[i].shipData.GetMyFightProperty().hp);
        }

        for (int i = 0; i < MyShip.Count; i++)
        {
            Debug.LogWarning(MyShip[i].name + " Blood = " + MyShip[i].shipData.GetMyFightProperty().hp);
        }


        for (int i = 0; i < MyShipDead.Count; i++)
        {
            Debug.LogWarning(MyShipDead[i].name + " Blood = " + MyShipDead[i].shipData.GetMyFightProperty().hp);
        }

        for (int i = 0; i < EnemyShipDead.Count; i++)
        {
            Debug.LogWarning(EnemyShipDead[i].name + " Blood = " + EnemyShipDead[i].shipData.GetMyFightProperty().hp);
        }
    }

    /// <summary>
    /// Only live ships are frozen, then all HUD entries are removed.
    /// </summary>
    private void DisableAllShips()
    {
        //这里相当于暂停
        for (int i = 0; i < MyShip.Count; i++)
        {
            MyShip[i].canMove = false;
        }

        for (int i = 0; i < EnemyShip.Count; i++)
        {
            EnemyShip[i].canMove = false;
        }
        DestroyAllBlood();
    }

    /// <summary>
    /// Returns the first alive player ship, else the first alive enemy ship. If none is alive it
    /// picks a random MyShip entry, since the int overload of Random.Range excludes its upper bound
    /// and yields 0 to Count-1, or returns null when MyShip is empty.
    /// </summary>
    public WarShip GetAnotherShipAlive()
    {
        for (int i = 0; i < MyShip.Count; i++)
        {
            if (MyShip[i].isAlive)
                return MyShip[i];
        }

        for (int i = 0; i < EnemyShip.Count; i++)
        {
            if (EnemyShip[i].isAlive)
                return EnemyShip[i];
        }

        Debug.Log("Get No Ship");
        if (MyShip != null && MyShip.Count != 0)
        {
            return MyShip[Random.Range(0, MyShip.Count)];
        }
        return null;
    }

    /// <summary>
    /// Every UIFollowTarget under HUDRoot.go is destroyed immediately rather than at the end of the
    /// frame, so later code in the same frame no longer finds it.
    /// </summary>
    public void DestroyAllBlood()
    {
        UIFollowTarget[] TargetArray = HUDRoot.go.GetComponentsInChildren<UIFollowTarget>();
        for (int i = 0; i < TargetArray.Length; i++)
        {
            DestroyImmediate(TargetArray[i].gameObject);
        }
    }

    public void ChangeGameState(FightStatus state)
    {
        BattleController.gameState = state;
    }

    /// <summary>
    /// Matches on shipData.id, searching player ships first. Only the live lists are searched, so
    /// dead or unknown ids return null.
    /// </summary>
    public WarShip GetShip(int id)
    {
        for (int i = 0; i < MyShip.Count; i++)
        {
            if (MyShip[i].shipData.id == id)//是己方的船
            {
                return MyShip[i];
            }
        }

        for (int i = 0; i < EnemyShip.Count; i++)
        {
            if (EnemyShip[i].shipData.id == id)
            {
                return EnemyShip[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Every ship except myShip and those in targetList drops 1000 units; for example, y = 5
    /// becomes y = -995. ShowOtherShip lifts the same set back, so the two calls need the same
    /// arguments and unchanged lists to restore the positions.
    /// </summary>
    public void HideOtherShip(AbsWarship myShip, List<AbsWarship> targetList)
    {
        foreach (WarShip ship in MyShip)
        {
            if (ship.shipData != myShip && !targetList.Contains(ship.shipData))
            {

                ship.gameObject.transform.position -= new Vector3(0, 1000, 0);
            }
        }

        foreach (WarShip ship in ShipController.Instance.EnemyShip)
        {
            if (ship.shipData != myShip && !targetList.Contains(ship.shipData))
            {
                ship.gameObject.transform.position -= new Vector3(0, 1000, 0);
            }
        }
    }

    /// <summary>
    /// Counterpart of HideOtherShip: raises by 1000 units each ship that is neither myShip nor in
    /// targetList; for example, y = -995 returns to y = 5.
    /// </summary>
    public void ShowOtherShip(AbsWarship myShip, List<AbsWarship> targetList)
    {
        foreach (WarShip ship in ShipController.Instance.MyShip)
        {
            if (ship.shipData != myShip && !targetList.Contains(ship.shipData))
            {

                ship.gameObject.transform.position += new Vector3(0, 1000, 0);
            }
        }

        foreach (WarShip ship in ShipController.Instance.EnemyShip)
        {
            if (ship.shipData != myShip && !targetList.Contains(ship.shipData))
            {
                ship.gameObject.transform.position += new Vector3(0, 1000, 0);
            }
        }
    }
}
