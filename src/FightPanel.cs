/*
 * Drives the battle screen's HUD. It mirrors the battle controller's two fleets into pooled list
 * items, shows the countdown and camera labels, and turns toggle, button and shell clicks into
 * settings on the battle, advanced-shell and other controllers. Per-player choices for spell view,
 * captain spell tips and auto-fight are read from PlayerPrefs in Start, pushed to the battle
 * controller, and written back when the toggles change. Update runs every frame to tick the shell
 * cooldown, keep the shell count, timer and camera label current, and apply world-boss rage timing
 * or the peak-arena time-out. Refresh draws from the pools that Init sets up, so Init must run
 * first.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class FightPanel : BasePanel
{
    /// <summary>
    /// ExitFight reads this flag to decide whether the next call opens the exit prompt or closes
    /// it. Because it is static, every FightPanel and any other code see the same value.
    /// </summary>
    public static bool IsShowExitFight = false;
    /// <summary>
    /// ShowPauseFight sets this flag and HidePauseFight clears it. It is static so other code can
    /// check whether the pause prompt is up.
    /// </summary>
    public static bool IsShowPauseFight = false;

    /// <summary>
    /// Holds the last panel to run Awake or Start, and GetInstance returns it.
    /// </summary>
    private static FightPanel instance = null;

    public UIGrid EnemyShipGrid;
    public UIGrid MyShipGrid;

    /// <summary>
    /// Pools of item objects for the two ship grids. Init fills them from Config prefabs, and
    /// Refresh asks each pool for one item per ship.
    /// </summary>
    public UIItemListPool myShipItemListPool = new UIItemListPool();
    public UIItemListPool enemyShipItemListPool = new UIItemListPool();

    #region 时间，主技能，文字提示
    public TimeNum timeNum;

    public CaptainTipsItem selfUseSpellTips;
    public CaptainTipsItem selfDeadTips;
    public CaptainTipsItem enemyUseSpellTips;
    public CaptainTipsItem enemyDeadTips;

    public UILabel cameraLabel;

    public FightTips fightTips;

    #endregion
    #region 二号副本场景
    // 摧毁墙壁后显示的场景相机
    public GameObject Camera2Obj;
    // 背景贴图
    public UITexture Camera2Bg;
    // 个人资料展示贴图
    public UITexture Camera2Fg;
    #endregion

    #region 队长技能发动相关
    public Animation captainIconAni;
    #endregion

    #region 自动战斗相关

    /// <summary>
    /// Checked means spell view is off. Start and OnCheckSpellView store the inverse of this value
    /// in battleController.isSpellView.
    /// </summary>
    public UIToggle toggle;

    /// <summary>
    /// Checked means captain spell tips are off. After Start or OnCheckSpellCaptain,
    /// battleController.isSpellCaptain holds the negation of this value.
    /// </summary>
    public UIToggle toggleCaptain;

    /// <summary>
    /// Checked means automatic spell use is off. Each own ship's AoTuUseSpellAI is set to the
    /// inverse of this value.
    /// </summary>
    public UIToggle toggleFight;

    #endregion
    #region 跳过战斗相关
    public GameObject Btn_JumpFight;
    #endregion
    #region 俯视
    public GameObject switchViewBtn;

    public UILabel labView;

    public UISprite BtnTweenSprite;
    public UILabel BtnTweenLabel;

    /// <summary>
    /// One-shot flags for world-boss battles. Update clears each flag once it has filled that
    /// side's rage, so each fill happens a single time per panel. While CanAddBossRage is still
    /// true, the boss rage is also emptied every frame.
    /// </summary>
    private bool CanAddMyRage = true;
    private bool CanAddBossRage = true;
    #endregion

    #region 位置锁定
    public float X = 700;
    public float Y = 200;

    #endregion

    #region 俯视切换按钮

    public GameObject BtnToggle;

    #endregion
    #region 视角提示框
    public UILabel label_damage;

    public GameObject viewTips;
    #endregion
    #region 战斗开始动画
    public Animation startBattleAni;
    public GameObject hideUI;
    public UILabel labSelfName;
    public UILabel labEnemyName;
    #endregion
    #region 战斗倍速
    public GameObject speed1Obj;
    public GameObject speed2Obj;
    #endregion
    #region shellui
    public GameObject shellObj, shellOpen, shellClose;
    public UISprite shellMask;
    /// <summary>
    /// Set by ShellClick and cleared once ShellSwitch has run shellMask.fillAmount down to zero.
    /// While it is true, further shell clicks are ignored.
    /// </summary>
    private bool isShellCooling = false;
    public UILabel shellCount;
    #endregion

    #region Init

    public static FightPanel GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Fetched again from the player's handler table on every access. The as cast yields null if
    /// the registered handler is of another type.
    /// </summary>
    private BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }

    private GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        instance = this;
        // A stored 1, which is also the default when the key is unset, means spell view is on, so
        // the toggle starts unchecked. The key is prefixed with the player id, so each account
        // keeps its own choice. For example, a missing key gives 1, the toggle is unchecked, and
        // isSpellView becomes true.
        int isSpellView = PlayerPrefs.GetInt(GameManager.GetInstance().GetPlayer().id + "isSpellView", 1);
        if (isSpellView == 1)
            toggle.value = false;
        else
            toggle.value = true;
        if (toggle.value == true)
            battleController.isSpellView = false;
        else
            battleController.isSpellView = true;

        int isSpellCaptain = PlayerPrefs.GetInt(GameManager.GetInstance().GetPlayer().id + "isSpellCaptain", 1);
        if (isSpellCaptain == 1)
            toggleCaptain.value = false;
        else
            toggleCaptain.value = true;
        battleController.isSpellCaptain = !toggleCaptain.value;
        // autoFight defaults to 0, which checks the toggle and leaves auto spell AI off. A stored
        // 1 unchecks the toggle, and the loop below turns the AI on for every own ship that has a
        // view.
        int autoFight = PlayerPrefs.GetInt(GameManager.GetInstance().GetPlayer().id + "autoFight", 0);
        if (autoFight == 1)
            toggleFight.value = false;
        else
            toggleFight.value = true;

        foreach (AbsWarship warship in battleController.selfFightCorps.GetShipList())
        {
            if (warship != null && warship.shipView != null)
            {
                warship.shipView.AoTuUseSpellAI = !toggleFight.value;
            }
        }
        // The collider is enabled only when the controller allows choosing automatic spell use.
        // Without the collider the toggle cannot receive clicks.
        if (battleController.IsCanSelectAutoUseSpell)
        {
            toggleFight.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            toggleFight.GetComponent<BoxCollider>().enabled = false;
        }

        // 剧情副本需要显示跳过战斗
        if (battleController.battleMode == BattleMode.GUANKA)
        {
            // In story-stage battles the skip button appears only once the current map has 3
            // stars.
            if (guankaController.CurrentMapInfo.StarNums == 3)
            {
                Btn_JumpFight.SetActive(true);
            }
            else
            {
                Btn_JumpFight.SetActive(false);
            }
        }
        else if (battleController.battleMode == BattleMode.ClimbingTower)
        {
            int selffp = 0;
            foreach (AbsWarship item in battleController.selfFightCorps.GetShipList())
            {
                selffp += item.GetFightPower();
            }
            int enemyFp = 0;
            foreach (AbsWarship item in battleController.enemyFightCorps.GetShipList())
            {
                enemyFp += item.GetFightPower();
            }
            // Combat power is summed over each fleet. With own power 1000 against enemy 900, the
            // check is 1000 >= 990, so the skip button shows. Against enemy 950 it would need
            // 1045, so the button stays hidden.
            if (selffp >= enemyFp * 1.1)
            {
                Btn_JumpFight.SetActive(true);
            }
            else
            {
                Btn_JumpFight.SetActive(false);
            }
        }
        else if (battleController.battleMode == BattleMode.MilitaryRank)
        {
            // Skip is considered only when fightEnemyId is negative. It then needs own power of at
            // least 1.2 times the enemy's, for example 1200 against 1000.
            if (militaryRankController.fightEnemyId < 0)
            {
                int selffp = 0;
                foreach (AbsWarship item in battleController.selfFightCorps.GetShipList())
                {
                    selffp += item.GetFightPower();
                }
                int enemyFp = 0;
                foreach (AbsWarship item in battleController.enemyFightCorps.GetShipList())
                {
                    enemyFp += item.GetFightPower();
                }
                if (selffp >= enemyFp * 1.2)
                {
                    Btn_JumpFight.SetActive(true);
                }
                else
                {
                    Btn_JumpFight.SetActive(false);
                }
            }
            else
            {
                Btn_JumpFight.SetActive(false);
            }
        }
        else
        {
            Btn_JumpFight.SetActive(false);
        }

        // Hiding first keeps the button hidden unless ShowSwitchViewBtn finds the map list long
        // enough.
        HideSwitchViewBtn();
        ShowSwitchViewBtn();
        HideAllName();

        // A myShellId of 0 means there is no advanced shell, so the whole shell widget is hidden.
        if (advancedShellController.myShellId != 0)
        {
            shellObj.SetActive(true);
            // UseShell 2 shows the closed state. A value of 1, or any other value including the
            // unset default 0, shows the open state.
            if (PlayerPrefs.GetInt("UseShell") == 2)
            {
                shellOpen.SetActive(false);
                shellClose.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("UseShell") == 1)
            {
                shellOpen.SetActive(true);
                shellClose.SetActive(false);
            }
            else
            {
                shellOpen.SetActive(true);
                shellClose.SetActive(false);
            }
        }
        else
        {
            shellObj.SetActive(false);
        }
    }

    private void ShowSwitchViewBtn()
    {
        GuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        // The button is shown only when the stage controller's map list holds more entries than
        // Config.ShowViewBtnGuanQiaId.
        if (controller.MapList.Count > Config.ShowViewBtnGuanQiaId)
        {
            NGUITools.SetActive(BtnToggle, true);
        }
    }

    private void HideSwitchViewBtn()
    {
        NGUITools.SetActive(BtnToggle, false);
    }

    /// <summary>
    /// Update calls this every frame. It first reports the open or closed state to the shell
    /// controller, based on whether shellOpen is active, then runs the cooldown. fillAmount drops
    /// by 0.1 per second, so from 1 it reaches the 0.01 cut-off after about 9.9 seconds of unpaused
    /// time and is then set to 0.
    /// </summary>
    public void ShellSwitch()
    {
        if (shellOpen != null && shellOpen.activeSelf == true)
        {
            advancedShellController.shellSwitch = true;
        }
        else
        {
            advancedShellController.shellSwitch = false;
        }
        if (isShellCooling == true)
        {
            // The cooldown freezes while the battle clock is stopped.
            if (battleController.remainingTime.Stop) return;
            shellMask.fillAmount -= 0.1f * Time.deltaTime;
            if (shellMask.fillAmount <= 0.01f)
            {
                shellMask.fillAmount = 0;
                isShellCooling = false;
            }
        }

    }

    /// <summary>
    /// Flips the shell between open and closed and saves the choice as UseShell (1 for open, 2 for
    /// closed). It then starts the cooldown with a full mask, and clicks made during the cooldown
    /// are ignored.
    /// </summary>
    public void ShellClick()
    {
        if (!isShellCooling)
        {
            isShellCooling = true;
            shellMask.fillAmount = 1;
            if (!shellOpen.activeSelf)
            {
                PlayerPrefs.SetInt("UseShell", 1);
                shellOpen.SetActive(true);
                shellClose.SetActive(false);
            }
            else if (shellOpen.activeSelf)
            {
                PlayerPrefs.SetInt("UseShell", 2);
                shellOpen.SetActive(false);
                shellClose.SetActive(true);
            }
        }
    }

    #endregion

    void Update()
    {
        if (advancedShellController.myShellId != 0)
        {
            shellObj.SetActive(true);
            ShellSwitch();
            if (shellCount != null)
            {
                // Shows the remaining shells as "x" followed by shell count minus fired count; for
                // example, 5 and 2 give x3.
                shellCount.text = "x" + (advancedShellController.myShellCount - advancedShellController.myFireCount).ToString();
            }
        }
        else
        {
            shellObj.SetActive(false);
        }

        timeNum.SetTime(battleController.remainingTime.currentTime);

        // View types other than God and ThirdPerson leave the label unchanged.
        if (CameraControl.Instance.GetCurViewType() == CameraControl.ViewType.God)
        {
            cameraLabel.text = Config.ConfigString[109];
        }
        else if (CameraControl.Instance.GetCurViewType() == CameraControl.ViewType.ThirdPerson)
        {
            cameraLabel.text = Config.ConfigString[108];
        }
        // World-boss rage follows the countdown. Until the timer reaches 77, the boss ships are
        // emptied of rage every frame. At 80 or below, own ships are filled once. At 77 or below,
        // the boss ships are filled once and the emptying stops.
        if (battleController.battleMode == BattleMode.WorldBoss)
        {
            if (CanAddBossRage)
            {
                foreach (AbsWarship w in battleController.enemyFightCorps.GetShipList())
                {
                    w.SetEmptyRage();
                }
            }
            if (CanAddMyRage && battleController.remainingTime.currentTime <= 80f)
            {
                foreach (AbsWarship w in battleController.selfFightCorps.GetShipList())
                {
                    w.SetMaxRage();
                }
                CanAddMyRage = false;
            }
            if (CanAddBossRage && battleController.remainingTime.currentTime <= 77f)
            {
                foreach (AbsWarship w in battleController.enemyFightCorps.GetShipList())
                {
                    w.SetMaxRage();
                }
                CanAddBossRage = false;
            }
        }
        else if (battleController.battleMode == BattleMode.PeakArena)
        {
            // When time runs out, the battle is marked lost and the arena end is requested. This
            // runs on every frame while currentTime stays at or below zero.
            if (battleController.remainingTime.currentTime <= 0)
            {
                battleController.IsWin = false;
                peakarenaController.ApplyEndChallenge(battleController.IsWin);
            }
        }
    }

    /// <summary>
    /// Gives each ship pool five items from its Config prefab and prepares the tips. It then hides
    /// the second scene camera and waits for the base init coroutine to finish.
    /// </summary>
    public override IEnumerator Init()
    {
        myShipItemListPool.Init(Config.FightShipItemSelf, 5, MyShipGrid.gameObject);
        enemyShipItemListPool.Init(Config.FightShipItem, 5, EnemyShipGrid.gameObject);
        fightTips.Init();
        Camera2Obj.SetActive(false);
        yield return StartCoroutine(base.Init());
    }

    #region Show Refresh

    public override IEnumerator Show()
    {
        yield break;
    }

    /// <summary>
    /// Once the battle has ended, the lists are not rebuilt. Otherwise each pool is asked for
    /// exactly as many items as there are ships, and each item gets the ship at the same index.
    /// Items without a FightShipItem are left untouched, and Reposition re-lays each grid
    /// afterwards. The view label and speed buttons refresh in every state.
    /// </summary>
    public override void Refresh()
    {
        if (BattleController.gameState != FightStatus.End)
        {
            List<GameObject> enemyList = enemyShipItemListPool.Refresh(battleController.enemyFightCorps.GetShipList().Count);
            for (int i = 0; i < battleController.enemyFightCorps.GetShipList().Count; i++)
            {
                AbsWarship ship = battleController.enemyFightCorps.GetShipList()[i];
                if (enemyList[i] != null && enemyList[i].GetComponent<FightShipItem>() != null)
                {
                    enemyList[i].GetComponent<FightShipItem>().SetItemValue(ship);
                }
            }
            EnemyShipGrid.Reposition();
            List<GameObject> selfList = myShipItemListPool.Refresh(battleController.selfFightCorps.GetShipList().Count);
            for (int i = 0; i < battleController.selfFightCorps.GetShipList().Count; i++)
            {
                AbsWarship ship = battleController.selfFightCorps.GetShipList()[i];
                if (selfList[i] != null && selfList[i].GetComponent<FightShipItem>() != null)
                {
                    selfList[i].GetComponent<FightShipItem>().SetItemValue(ship);
                }
            }
            MyShipGrid.Reposition();
        }
        ResetSetViewLabel();
        RefreshFightTimeScale();

        base.Refresh();
    }
    #endregion
    /// <summary>
    /// Maps the camera position type to a label from Config.ConfigString. Types not listed leave
    /// the text as it was.
    /// </summary>
    public void ResetSetViewLabel()
    {
        CameraControl.ViewPosType type = CameraControl.Instance.GetCurViewPosType();
        switch (type)
        {
            case CameraControl.ViewPosType.Front:
                labView.text = Config.ConfigString[718];
                break;
            case CameraControl.ViewPosType.Mid:
                labView.text = Config.ConfigString[717];
                break;
            case CameraControl.ViewPosType.Near:
                labView.text = Config.ConfigString[716];
                break;
            case CameraControl.ViewPosType.Enemy:
                labView.text = Config.ConfigString[3531];
                break;
            default:
                break;
        }
    }

    private void ClearInfo()
    {

    }

    /// <summary>
    /// Shows the captain spell tip only for own ships, and only when captain tips are on. The tip's
    /// Show coroutine runs on GameManager rather than on this panel, and this coroutine waits until
    /// it finishes.
    /// </summary>
    public IEnumerator UseSpell(Officer captain, SpellForPlayer spell)
    {
        if (captain.ship.shipView.team == FightCamp.Self)
        {
            if (battleController.isSpellCaptain == true)
                yield return GameManager.GetInstance().StartCoroutine(selfUseSpellTips.Show(captain, spell.spellInfo.name));
        }
    }

    public void CaptainDead(Officer captain)
    {
    }

    /// <summary>
    /// The switch is refused while CameraControl.IsMovFitPos is false. The label is refreshed only
    /// after a switch actually happens.
    /// </summary>
    public void SwitchView()
    {
        if (CameraControl.Instance.IsMovFitPos)
        {
            CameraControl.Instance.SwitchViewType();
            ResetSetViewLabel();
        }
    }

    /// <summary>
    /// The names passed to Play must match clips on captainIconAni.
    /// </summary>
    public void HideCaptainIcon()
    {
        captainIconAni.Play("HideCaptainIcon");

    }

    public void ShowCaptainIcon()
    {
        captainIconAni.Play("ShowCaptainIcon");
    }

    /// <summary>
    /// 界面中“技能视角”点击事件（勾选所调用的事件）
    /// </summary>
    public void OnCheckSpellView()
    {
        // A checked toggle stores 0 and turns spell view off; an unchecked toggle stores 1 and
        // turns it on. This matches how Start reads the same key.
        if (toggle.value == true)
        {
            battleController.isSpellView = false;
            PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "isSpellView", 0);
        }
        else
        {
            battleController.isSpellView = true;
            PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "isSpellView", 1);
        }
    }
    public void OnCheckSpellCaptain()
    {
        if (toggleCaptain.value == true)
        {
            battleController.isSpellCaptain = false;
            PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "isSpellCaptain", 0);
        }
        else
        {
            battleController.isSpellCaptain = true;
            PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "isSpellCaptain", 1);
        }
    }
    /// <summary>
    /// Applies the toggle to every own ship's AI flag. It stores 1 for auto on and 0 for off, under
    /// the same key Start reads.
    /// </summary>
    public void ChangeAutoFight()
    {
        foreach (AbsWarship warship in battleController.selfFightCorps.GetShipList())
        {
            if (warship != null && warship.shipView != null)
            {
                warship.shipView.AoTuUseSpellAI = !toggleFight.value;
            }
        }
        int auto;
        if (toggleFight.value == true)
        {
            auto = 0;
        }
        else
        {
            auto = 1;
        }
        PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "autoFight", auto);
    }

    #region 跳转战斗
    /// <summary>
    /// Skipping counts as a win and ends the battle at once.
    /// </summary>
    public void JumpFight()
    {
        battleController.IsWin = true;
        battleController.EndBattle();
    }
    #endregion
    #region 退出战斗
    /// <summary>
    /// Toggles the exit prompt. When IsShowExitFight is false, it opens the prompt, sets the flag
    /// and stops the battle. When the flag is true, it closes the prompt and resumes the battle,
    /// leaving the flag set.
    /// </summary>
    public void ExitFight()
    {
        if (!IsShowExitFight)
        {
            IsShowExitFight = true;
            TipManager.GetInstance().ShowExitFight();
            battleController.StopBattle();
        }
        else
        {
            ExitFightTips.GetInstance().Back();
            battleController.ContinueBattle();
        }
    }
    #endregion
    #region 暂停战斗
    /// <summary>
    /// Opens the pause prompt and stops the battle. HidePauseFight undoes both.
    /// </summary>
    public void ShowPauseFight()
    {
        IsShowPauseFight = true;
        TipManager.GetInstance().ShowPauseFight();
        battleController.StopBattle();
    }
    public void HidePauseFight()
    {
        IsShowPauseFight = false;
        PauseFightTips.GetInstance().Back();
        battleController.ContinueBattle();
    }
    #endregion

    /// <summary>
    /// Mirrors the button by turning the sprite 180 degrees about Y and negating the label's local
    /// x. Calling it twice restores the original layout.
    /// </summary>
    public void BtnTweenFinish()
    {
        BtnTweenSprite.transform.Rotate(new Vector3(0, 180, 0));
        BtnTweenLabel.transform.localPosition = new Vector3(-BtnTweenLabel.transform.localPosition.x, BtnTweenLabel.transform.localPosition.y, BtnTweenLabel.transform.localPosition.z);
    }

    #region 显示／隐藏所有的飘字
    /// <summary>
    /// Walks both fleets and hides the floating name of each ship that has a list item. Null ships,
    /// warShip entries and items are skipped. ShowAllName does the same walk to show the names.
    /// </summary>
    public void HideAllName()
    {
        for (int i = 0; i < battleController.selfFightCorps.GetShipList().Count; i++)
        {
            AbsWarship w = battleController.selfFightCorps.GetShipList()[i];
            if (w != null && w.warShip != null && w.warShip.fightShipItem != null)
            {
                w.warShip.fightShipItem.HideName();
            }
        }

        for (int i = 0; i < battleController.enemyFightCorps.GetShipList().Count; i++)
        {
            AbsWarship w = battleController.enemyFightCorps.GetShipList()[i];
            if (w != null && w.warShip != null && w.warShip.fightShipItem != null)
            {
                w.warShip.fightShipItem.HideName();
            }
        }
    }

    public void ShowAllName()
    {
        for (int i = 0; i < battleController.selfFightCorps.GetShipList().Count; i++)
        {
            AbsWarship w = battleController.selfFightCorps.GetShipList()[i];
            if (w != null && w.warShip != null && w.warShip.fightShipItem != null)
            {
                w.warShip.fightShipItem.ShowName();
            }
        }

        for (int i = 0; i < battleController.enemyFightCorps.GetShipList().Count; i++)
        {
            AbsWarship w = battleController.enemyFightCorps.GetShipList()[i];
            if (w != null && w.warShip != null && w.warShip.fightShipItem != null)
            {
                w.warShip.fightShipItem.ShowName();
            }
        }
    }

    #endregion

    #region 俯视模式切换时的提示框

    /// <summary>
    /// HideViewTips runs after five seconds through Invoke by method name, so renaming that method
    /// would quietly stop the hide.
    /// </summary>
    public void ShowViewTips()
    {
        viewTips.SetActive(true);
        Invoke("HideViewTips", 5.0f);
    }

    public void HideViewTips()
    {
        viewTips.SetActive(false);
    }

    #endregion

    #region 战斗开始动画
    /// <summary>
    /// Fills in both names, hides the regular UI and plays the start animation. HideStartBattle
    /// brings the UI back.
    /// </summary>
    public void ShowStartBattle()
    {
        labSelfName.text = GameManager.GetInstance().GetPlayer().name;
        labEnemyName.text = battleController.GetEnemyName();
        hideUI.SetActive(false);
        startBattleAni.gameObject.SetActive(true);
        startBattleAni.Play();
    }

    public void HideStartBattle()
    {
        hideUI.SetActive(true);
    }

    #endregion

    #region 战斗倍速
    /// <summary>
    /// At speed 1, doubling the speed requires VIP level 2 or player level 35 or above; otherwise
    /// tip 2980 shows and the speed stays at 1. At any other speed it returns to 1. The speed
    /// buttons are refreshed either way.
    /// </summary>
    public void SetFightTimeScale()
    {
        if (GameManager.GetInstance().FightTimeScale == 1)
        {
            if (GameManager.GetInstance().GetPlayer().vipLevel >= 2 || GameManager.GetInstance().GetPlayer().level >= 35)
            {
                battleController.SetFightTimeScale(2);
            }
            else
            {
                TipManager.GetInstance().ShowTip(2980);
            }
        }
        else
        {
            battleController.SetFightTimeScale(1);
        }
        RefreshFightTimeScale();
    }

    /// <summary>
    /// Only speed1Obj is null-checked. Speed 1 shows the 1x object, and any other speed shows the
    /// 2x object.
    /// </summary>
    public void RefreshFightTimeScale()
    {
        if (GameManager.GetInstance().FightTimeScale == 1)
        {
            if (speed1Obj)
            {
                speed1Obj.SetActive(true);
                speed2Obj.SetActive(false);
            }
        }
        else if (speed1Obj)
        {
            speed1Obj.SetActive(false);
            speed2Obj.SetActive(true);
        }
    }
    #endregion
    /// <summary>
    /// Like the other controller properties, this is looked up from the player's handlers on every
    /// access.
    /// </summary>
    private MilitaryRankController militaryRankController {
        get {
            return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController);
        }
    }
    private PeakArenaController peakarenaController {
        get {
            return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController);
        }
    }
    private AdvancedShellController advancedShellController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell) as AdvancedShellController;
        }
    }
}
