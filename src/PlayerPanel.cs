/*
 * Drives the main game screen: it shows and hides the screen's buttons, red dots, countdowns and
 * menus from the state held by the player's handler controllers, and opens other panels when
 * buttons are clicked. The player's controllers are looked up again through GameManager on every
 * access, so each check reads whatever handler the player holds at that moment. Show runs each
 * time the panel appears and requests fresh data from many Action singletons. Refresh turns the
 * controller state into button visibility, grid layout and background widths, and it works out
 * CanEnterWorldBoss. Update then reads CanEnterWorldBoss every frame to run the world boss entry
 * and countdown, and to update the next-day countdown label. The click handlers mostly set a flag
 * or request data on a controller and then ask PanelManager to show a panel; a few wait in
 * coroutines on GameManager until the panel exists before changing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Overrides Init, Show and Refresh from BasePanel; Init lays out the island and anchors once, and
/// Show and Refresh run each time the screen is redisplayed.
/// </summary>
public class PlayerPanel : BasePanel
{
    /// <summary>
    /// FunctionType
    /// </summary>
    public enum FunctionType
    {
        Guanka, Item, Mail, Honor, DayMission, Mall, Friend, FightPvp, Arena,
    }

    #region 变量
    /// <summary>
    /// Assigned in Start, so it is null until a PlayerPanel's Start has run; if several panels
    /// start, the last one wins.
    /// </summary>
    public static PlayerPanel instance;
	public ChatMaopao chatmaopao; 
    public IslandPanel islandPanel;

    /// <summary>
    /// On low-end devices this lets the first Show skip ClearAndUnLoad; Show clears it and nothing
    /// in this class sets it back.
    /// </summary>
    private bool isFrist = true;

    #region 左上角
    /// <summary>
    /// 货币
    /// </summary>
    public GameObject PropGrid;
    /// <summary>
    /// 邮件按钮
    /// </summary>
    public GameObject newMailObj;
    /// <summary>
    /// 好友按钮
    /// </summary>
    public GameObject newFriendObj;
    /// <summary>
    /// 更多红点
    /// </summary>
    public GameObject MoreRedPoint;

    #endregion

    #region 右上角
    /// <summary>
    /// Holds the Animation whose ShowDown state PlayDownAni plays forward or in reverse.
    /// </summary>
    public GameObject MenuGroup;
    public GameObject _goStoredValueRanking;

    /// <summary>
    /// PlayDownAni turns this arrow to -180 or 0 degrees about Z to match the direction the menu
    /// group was last animated.
    /// </summary>
    public UISprite DownSprite;

    #endregion

    /// <summary>
    /// Turned on by OnPacks and off by ClosedPacks; nothing else in this class touches it.
    /// </summary>
    public GameObject PacksWindow;
    /// <summary>
    /// Refresh writes the number of finished missions here and shows MissionObj while that number
    /// is above zero.
    /// </summary>
    public UILabel MissionCount;
    public GameObject MissionObj;

    public List<UIIcon> honorList;
    /// <summary>
    /// Refresh plays the ButtonBigerAnim clip on it on every pass, whether or not there are
    /// finished missions.
    /// </summary>
    public Animation missionAni;

    #region 右下角
    /// <summary>
    /// Refresh turns this on while the limit activity controller reports a new claim.
    /// </summary>
    public GameObject limitActivityPoint;
    /// <summary>
    /// Refresh shows this only while the growth fund activity is open; fundPoint is updated only
    /// while the button is shown.
    /// </summary>
    public GameObject fundBtn;
    public GameObject fundPoint;


    /// <summary>
    /// 展示建筑信息中（如果es升级按钮）
    /// </summary>
    public bool IsLookingBuild;

    #endregion

    //// <summary>
    /// 活动按钮
    /// </summary> 
    public GameObject limitActivityBtn;

    /// <summary>
    /// Refresh repositions this grid after toggling buttons, so buttons hidden in that pass leave
    /// no gaps.
    /// </summary>
    public UIGrid btnGrid;
    #region 左下角
    public GameObject newShipObj;
    /// <summary>
    /// OnShowAndHideRoleButton plays RoleButtonIn or RoleButtonOut here.
    /// </summary>
    public Animation roleAni;
    /// <summary>
    /// 右上按钮
    /// </summary>
    public Animation childMenuAni; 
    /// <summary>
    /// RestMoreBtn squashes this transform to zero height, and OnShowAndHideMoreMenu plays
    /// ShowChildMenu or HideChildMenu on it.
    /// </summary>
    public Animation moreMenuAni;
    /// <summary>
    /// 活动按钮
    /// </summary>
    public GameObject activityBtn;
    /// <summary>
    /// Red dot for activityBtn, driven by activityController.IsNewClaim in Refresh.
    /// </summary>
    public GameObject activityPoint;
    /// <summary>
    /// Shown while the growth activity list is not empty; its red dot follows IsGrowUpNewClaim.
    /// </summary>
    public GameObject growUpActivityBtn;
    public GameObject growUpActivityPoint;

    public GameObject missionPoint;
    /// <summary>
    /// Red dot that follows guankaController.IsNeedRedPoint on each Refresh.
    /// </summary>
    public GameObject RedGuankaObj;

    /// <summary>
    /// 活动按钮节点
    /// </summary>
    public UIGrid activityGrid;

    /// <summary>
    /// Shown only while the PURCHASE_FRIST activity is open; its red dot follows IsNewClaimByType
    /// for the same type.
    /// </summary>
    public GameObject purchaseFristBtn;
    public GameObject purchaseFristPoint;
    /// <summary>
    /// 指引活动
    /// </summary>
    public GameObject guideBtn;
    /// <summary>
    /// Red dot that follows IsNewClaimTiroType; guideBtn itself needs a non-empty tiro list and no
    /// examine mode.
    /// </summary>
    public GameObject guidePoint;

    /// <summary>
    /// Refresh fills these items from limit activities with ids 19 and 29 and hides each one whose
    /// activity is missing or when examine mode is on.
    /// </summary>
    public LimitActivityButtonItem limitCaptainItem;
    public LimitActivityButtonItem limitShipItem;

    /// <summary>
    /// Each toggle flips before its clip is chosen, so starting from false the first click plays
    /// the in or show clip and the next plays the out or hide clip.
    /// </summary>
    bool isRoleIn = false;
    bool isChildMenu = false;
    bool isMoreMenu = false;
    /// <summary>
    /// Shown while gmonlineController.pubCurState is true; that state also forces MoreRedPoint on.
    /// </summary>
    public GameObject setSprite;

    #endregion

    /// <summary>
    /// Refresh hides this when activerrewardController.isShowPoint is zero and shows it for any
    /// other value.
    /// </summary>
    public GameObject ActiveRrewardObj;
    /// <summary>
    /// Filled from limit activity id 71 in the same way as the captain and ship items.
    /// </summary>
    public LimitActivityButtonItem limitBuyItem;


    /// <summary>
    /// Shown only when the area is Korea, America or Germany.
    /// </summary>
    public GameObject notiBtn;
    /// <summary>
    /// OnShowAndHideMoreMenu repositions sGrid and sets moreSprite's width from its active
    /// children; Refresh only repositions it.
    /// </summary>
    public UIGrid sGrid;
    public UISprite moreSprite;
    /// <summary>
    /// Shown when the ActiveReward function is open and examine mode is off.
    /// </summary>
    public GameObject activeRewardBtn;
    /// <summary>
    /// Refresh sizes bottomSprite from the number of active children in bottomGrid after
    /// repositioning it.
    /// </summary>
    public UIGrid bottomGrid;
    public UISprite bottomSprite;

    /// <summary>
    /// Shown when the Medal function is open and examine mode is off; OnMedal checks the function
    /// state again plus a level gate.
    /// </summary>
    public GameObject medalBtn;//勋章按钮

    #region 世界BOSS
    ///进入世界BOSS
    public GameObject worldBossEnter;
    /// <summary>
    /// Update writes the formatted countdown here while the boss start countdown is at or below
    /// 600.
    /// </summary>
    public UILabel worldBossTimer;
    /// <summary>
    /// Update shows this in place of the timer while the boss is in the Fight state.
    /// </summary>
    public GameObject worldBossFighting;
    #endregion
    /// <summary>
    /// Shown while the ZCG activity list is not empty; activityZCGPoint follows the CLAIM_ENERGY
    /// new-claim check.
    /// </summary>
    public GameObject ZCGBtn;
    public GameObject activityZCGPoint;
    /// <summary>
    /// Shown exactly when the GuiZe function state is Open.
    /// </summary>
    public GameObject guiZeBtn;
    /// <summary>
    /// Can only appear for the Russian and Europe areas, and then only while the ShareMission
    /// function is open.
    /// </summary>
    public GameObject shareMissionBT;
    public GameObject shareIconMark;
    /// <summary>
    /// Shown only for the Germany area; clicking it goes to EFun_FBinvite.
    /// </summary>
    public GameObject EFun_invite;

    /// <summary>
    /// The next-day countdown label; Update and Refresh both write to it through
    /// TimeManager.TimeToDayString.
    /// </summary>
    public UILabel getNextDayReward;
    /// <summary>
    /// Refresh sets this twice: first from the function state and examine mode, then again from the
    /// reward flags when both references are set.
    /// </summary>
    public GameObject nextdaybt;
    public GameObject nextMaskSprite;

    /// <summary>
    /// Shown when the OnLineReward function is open and examine mode is off; redpoint lights once
    /// the online reward countdown reaches zero.
    /// </summary>
    public GameObject onLineRewardbt;
    public GameObject redpoint;
    public UILabel curTimeLabel;
    public GameObject maskSprite;

    /// <summary>
    /// Start swaps these three sprites to their alternate names for the Germany area.
    /// </summary>
    public UISprite GerLimit;
    public UISprite GerCaptain;
    public UISprite GerFight;

    /// <summary>
    /// Refresh and ShowLimitPanel hide this button for Korea and shrink factoryShipBg from 430 to
    /// 320 to match.
    /// </summary>
    public GameObject factoryShipBtn;
    public UISprite factoryShipBg;

    /// <summary>
    /// Each handler property calls GetHandler on every read and does not cache the result; the
    /// casting ones throw on a wrong type, and the ones using as return null.
    /// </summary>
    PropController propController { get { return (PropController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Prop); } }

    MailController mailController
    {
        get { return (MailController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL); }
    }
    GuankaController guankaController
    {
        get { return (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA); }
    }
    GuideController guideController
    {
        get { return (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE); }
    }
    FriendController friendController
    {
         get { return (FriendController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend); }

    }
    MissionController missionController
    {
        get { return (MissionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MISSION); }
    }
    /// <summary>
    /// Static, unlike most handler properties, but it resolves the handler through the same
    /// GameManager player lookup.
    /// </summary>
    private static GmOnLineContoller gmonlineController
    {
        get { return (GmOnLineContoller)GameManager.GetInstance().GetPlayer()
                .GetHandler(HandlerType.GmOnline); }
    }

    private static ActiveRrewardController activerrewardController
    {
        get
        {
            return (ActiveRrewardController)GameManager.GetInstance().GetPlayer().GetHandler(
                HandlerType.ActiveRreward);
        }
    }

    /// <summary>
    /// Uses as, so it gives null if the handler is not a WorldBossController; Refresh and Update
    /// dereference it without a check.
    /// </summary>
    WorldBossController worldsBossController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController; }
    }

    /// <summary>
    /// Refresh fills this from the first main mission and hides it when the list is empty, but only
    /// while the MainMission function is open.
    /// </summary>
    public MainMissionItem mainMissionItem;

    /// <summary>
    /// Red dot shown only when luckyDrawController.isActivityRedPoint is exactly 1.
    /// </summary>
    public GameObject luckydrawRedPoint;

    public GameObject luckydrawBtn;

    /// <summary>
    /// Visible exactly when the AdvancedShell function state is Open.
    /// </summary>
    public GameObject advancedShellBtn;
    #endregion

    /// <summary>
    /// Worked out in Refresh and read each frame by Update; it stays at its last value between
    /// Refresh calls, even after the countdown ends.
    /// </summary>
    bool CanEnterWorldBoss = false;//是否可进入世界BOSS
    /// <summary>
    /// Hidden when the lucky treasure dictionary is null or empty, shown otherwise.
    /// </summary>
    public GameObject LuckyTreasure;

    #region" 回调绑定控制机械的界面显示 "
    /// <summary>
    /// 开启的功能按钮
    /// </summary>
    public List<GameObject> OpenFunction;

    /// <summary>
    /// Set true by AnimationFinish and readable or writable through IsAniFinish; this class never
    /// sets it back to false.
    /// </summary>
    private bool isAniFinish = false;
    public bool IsAniFinish
    {
        get { return isAniFinish; }
        set { isAniFinish = value; }
    }
    #endregion
    ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }
    ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }
    FundController fundController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController; }
    }

    #region 回调
    /// <summary>
    /// Sets the shared instance, then picks background music and area-specific sprites; it does no
    /// data requests, which are left to Show.
    /// </summary>
    void Start()
    {
        instance = this;

        Player player = GameManager.GetInstance().GetPlayer();
        // MusicManager.instance is tested with Unity's object truth check, so music is skipped
        // when the manager is absent or destroyed.
        if (MusicManager.instance)
        {
            // One channel plays the BG_Korea_Main track and every other channel plays BG_Main.
            if (AccountControl.Channel != ChannelType.Android_LanGang)
            {
                MusicManager.instance.PlayMusic(AudioConfig.BG_Main);
            }
            else
            {
                MusicManager.instance.PlayMusic(AudioConfig.BG_Korea_Main);
            }
        }

        if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
        {
            GerLimit.spriteName = "zhujiemian_x_26_2";
            GerCaptain.spriteName = "zhujiemian_x_36_2";
            GerFight.spriteName = "zhujiemian04_2";
        }
    }

    /// <summary>
    /// Runs each time the panel object is enabled, before any coroutine-based Show completes.
    /// </summary>
    void OnEnable()
    {
        // 防止出现主界面没有船只造成战舰手动调整界面琐死
        if (ShipObject.GetInstance().GetShipObj() == null &&
            ShipObject.GetInstance().GetNextShipObj() == null)
        {
            // Ship creation is started on GameManager rather than this panel, so disabling the
            // panel does not stop it; it builds the warship controller's first ship when neither a
            // current nor a next ship object exists.
            GameManager.GetInstance().StartCoroutine(
                ShipObject.GetInstance().CreateShip(
                warshipController.GetFirstShip(), false));
        }

        // Enables the first function button once the Guanka guide is finished; the next line asks
        // for the next-day reward run time.
        OpenBtn();
        getNextDayAction.Getinstance().GetNextDayRunTime();

    }

    /// <summary>
    /// A coroutine so that on low-end devices it can wait for other panels to be unloaded before
    /// issuing its data requests.
    /// </summary>
    public override IEnumerator Show()
    {
        if (GameManager.GetInstance().isLow)
        {
            // On a low-end device the first Show only clears isFrist; every later Show yields
            // until ClearAndUnLoad(false) finishes.
            if (isFrist == false)
            {
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(false));
            }
            else
            {
                isFrist = false;
            }
        }

        // The requests below only start loading data; the red dots and buttons they affect are set
        // when Refresh runs.
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        LimitActivityAction.GetInstance().ApplyLimitActivityRedPoint();

        LimitActivityAction.GetInstance().ApplyTiroRedPoint();

        LuckyDrawAction.GetInstance().ApplyActivityRedPoint();

        PersistTimeAction.GetInstance().GetPersistTimeData();
        // Asks for mission list 1, which Refresh later reads through GetMissionList(1) for the
        // main mission item.
        MissionAction.GetInstance().ApplyMission(1);
        // ApplyDrinkingTime is requested for only one channel; ApplyNewReward runs for all.
        if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            activityController.ApplyDrinkingTime();
        }
        activityController.ApplyNewReward();
        // The building camera may not exist yet, so its base position is reset only when it does.
        if (BuildingCamera.instance != null)
        {
            BuildingCamera.instance.ReSetBaseCamaerObjPos();
        }

        // Collapses the more menu and clears isMoreMenu so the next toggle plays the show clip.
        RestMoreBtn();
        LuckyDrawAction.GetInstance().ApplyActivityStatus();
        LuckyTreasureAction.GetInstance().ApplayTreasuereActiviity();
        // Reapplies the screen-edge anchor offsets on every Show, not just during Init.
        RefreshAnchor();
    }

    /// <summary>
    /// 世界BOSS
    /// </summary>
    public void Update()
    {
        // Returning early here when the world boss function is not open also skips the next-day
        // countdown update further down.
        FunctionShieldState functionPanelState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.MainWorldBoss);
        if (functionPanelState != FunctionShieldState.Open)
        {
            return;
        }
        // When CanEnterWorldBoss is false Update leaves worldBossEnter as it was, so its
        // visibility comes from the prefab or earlier frames.
        if (CanEnterWorldBoss)
        {
            // A non-null StartTime means a countdown is running; that branch wins over the Fight
            // state check.
            if (worldsBossController.StartTime != null)
            {
                // Above 600 nothing is changed; at or below it the entry and timer show, for
                // example 120.7 is truncated to 120 before formatting.
                if (worldsBossController.StartTime.currentTime <= 600 && !AccountControl.isExamineMode)
                {
                    worldBossEnter.SetActive(true);
                    worldBossTimer.gameObject.SetActive(true);
                    worldBossFighting.SetActive(false);
                    worldBossTimer.text = TimeManager.TimeToString((int)(worldsBossController.StartTime.currentTime));
                    // Clearing StartTime at zero hands the next frame over to the Fight state
                    // branch.
                    if (worldsBossController.StartTime.currentTime <= 0)
                    {
                        worldsBossController.StartTime = null;
                    }
                }
            }
            else if (worldsBossController.State == WorldBossController.BossState.Fight)
            {
                if (!AccountControl.isExamineMode)
                {
                    worldBossEnter.SetActive(true);
                    worldBossTimer.gameObject.SetActive(false);
                    worldBossFighting.SetActive(true);

                }

            }
            else
            {
                worldBossEnter.SetActive(false);
            }
        }

        FunctionShieldState Function = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.nextDayReward);

        // Both label and button must exist; otherwise the next-day countdown is skipped entirely.
        if (getNextDayReward != null && nextdaybt != null)
        {
            if (Function == FunctionShieldState.Open)
            {
                // The double countdown is truncated to int before TimeToDayString formats it.
                int CurTime = (int)activityController.nextDayReward.currentTimeByDouble;
                getNextDayReward.text = TimeManager.TimeToDayString(CurTime, false);
            }
            else
            {
                nextdaybt.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds the whole screen from handler state. Order matters near the end: every button is
    /// toggled first, then grids reposition, then active children are counted to size bottomSprite.
    /// </summary>
    public override void Refresh()
    {
        // Open info 23 supplies the level needed for the world boss entry.
        ConstructionOpenInfo data = ConstructionPool.GetOpenInfo(23);
        base.Refresh();
        FunctionShieldState functionState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuiZe);
        if (functionState != FunctionShieldState.Open)
        {
            //玩法指引开启控制
            guiZeBtn.SetActive(false);
        }
        else
        {
            //玩法指引开启控制
            guiZeBtn.SetActive(true);
        }
        Player player = GameManager.GetInstance().GetPlayer();
        // The entry needs both an active boss (countdown or Fight) and enough level; for example,
        // with a required level of 30, a level 29 player gets false even during a fight.
        if (worldsBossController.StartTime != null || worldsBossController.State == WorldBossController.BossState.Fight)
        {
            if (player.level >= data.lv)
            {
                CanEnterWorldBoss = true;
            }
            else
            {
                CanEnterWorldBoss = false;
            }
        }
        else
        {
            CanEnterWorldBoss = false;
        }

        if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
        {
            EFun_invite.SetActive(true);
        }
        else
        {
            EFun_invite.SetActive(false);
        }
        PlayerTitle.GetInstance().Refresh();
        islandPanel.Refresh();
        //貨幣
        List<AbsPropDelay> propList = propController.GetPropList();
        // An empty list leaves the old items in the grid; otherwise all children are deleted and
        // one item is created per entry before Reposition.
        if (propList.Count > 0)
        {
            BasePanel.DelAllItem(PropGrid.GetComponent<UIGrid>());
            for (int i = 0; i < propList.Count; i++)
            {
                // The item prefab is loaded through ResManager on each iteration and attached
                // under PropGrid with NGUITools.AddChild.
                GameObject goPorp = NGUITools.AddChild(PropGrid,ResManager.LoadExist(Config.ComponentItemPath + Config.PropForMainPanelItem) as GameObject);
                goPorp.GetComponent<PropForMainPanelItem>().SetItemValue(propList[i]);
            }
            PropGrid.GetComponent<UIGrid>().Reposition();
        }

        //新邮件
        if (mailController.newMail)
        {
            //邮件按钮
            NGUITools.SetActive(newMailObj, true);
        }
        else
        {
            NGUITools.SetActive(newMailObj, false);
        }

        // Sets MoreRedPoint from the friend flag first; the gm online block below then decides the
        // final value.
        if (friendController.IsNew)
        {
            NGUITools.SetActive(newFriendObj, true);
            NGUITools.SetActive(MoreRedPoint, true);
        }
        else
        {
            NGUITools.SetActive(newFriendObj, false);
            NGUITools.SetActive(MoreRedPoint, false);
        }

        // The net result is MoreRedPoint on when pubCurState or friendController.IsNew is true.
        if (gmonlineController.pubCurState)
        {
            NGUITools.SetActive(MoreRedPoint, true);
            NGUITools.SetActive(setSprite, true);
        }
        else
        {
            NGUITools.SetActive(MoreRedPoint, friendController.IsNew);
            NGUITools.SetActive(setSprite, false);
        }


        //任务
        if (missionController.GetFinishMissionCount() > 0)
        {
            // GetFinishMissionCount is called again for the label, so the shown number is read
            // after the > 0 test.
            missionAni.Play("ButtonBigerAnim");
            MissionObj.SetActive(true);
            MissionCount.text = missionController.GetFinishMissionCount().ToString();
        }
        else
        {
            missionAni.Play("ButtonBigerAnim");
            MissionObj.SetActive(false);
        }

        //新建筑
        if (artBookController.GetLightIdList().Count > 0)
        {
            newShipObj.SetActive(false);
        }
        else
        {
            newShipObj.SetActive(false);
        }

        //新关卡
        if (guankaController.IsNeedRedPoint())
        {
            // Mirrors guankaController.IsNeedRedPoint on each Refresh.
            RedGuankaObj.SetActive(true);
        }
        else
        {
            RedGuankaObj.SetActive(false);
        }
        // Looks up the blueprint and ship house handlers and the ship house build view; Refresh
        // calls it on every pass.
        CkeckCondition();

        // Either climbing flag makes every Refresh open ClimbingTowerPanel, for as long as the
        // flag stays set.
        if (climbingController.isRewardBuff || climbingController.isBalanceReward)
        {
            PanelManager.GetInstance().ShowPanel(Config.ClimbingTowerPanel, true);
        }

        #region 引导
        // Guides run only while this panel is the current one and no building is being inspected.
        if (guideController.CanGuide &&
            PanelManager.GetInstance().GetCurrentPanel() == this && IsLookingBuild == false)
        {
            // Only the first non-null entry in Temp_GuideList is started; the break stops later
            // entries from running in the same Refresh.
            for (int i = 0; i < guideController.Temp_GuideList.Count; i++)
            {
                if (guideController.Temp_GuideList[i] != null)
                {
                    guideController.DoGuide(guideController.Temp_GuideList[i].GetGuideType());
                    break;
                }
            }
        }
        #endregion

        // isShowPoint is tested as zero or not zero, so any non-zero value shows the object.
        if (activerrewardController != null)
        {
            if (activerrewardController.isShowPoint == 0)
            {
                ActiveRrewardObj.SetActive(false);
            }
            else
            {
                ActiveRrewardObj.SetActive(true);
            }
        }                   

        // Mirrors limitActivityController.IsNewClaim on each Refresh.
        if (limitActivityController.IsNewClaim())
        {
            limitActivityPoint.SetActive(true);
        }
        else
        {
            limitActivityPoint.SetActive(false);
        }
        // When the fund is closed only the button is hidden; fundPoint keeps its last state under
        // the hidden button.
        if(activityController.IsOpenActivity(ActivityType.GROWTH_FUND))
        {
            NGUITools.SetActive(fundBtn, true);
            if (fundController.IsFundNewClaim(ActivityType.GROWTH_FUND))
            {
                NGUITools.SetActive(fundPoint, true);
            }
            else
            {
                NGUITools.SetActive(fundPoint, false);
            }
        }
        else
        {
            NGUITools.SetActive(fundBtn, false);
        }

        #region 右下角按钮显示
        // The limit activity button needs a non-empty data list and no examine mode.
        if (limitActivityController.GetLimitActivityDataList().Count > 0 )
        {
            if (!AccountControl.isExamineMode)
            {
                NGUITools.SetActive(limitActivityBtn, true);
            }
            else
            {
                NGUITools.SetActive(limitActivityBtn, false);
            }
        }
        else
        {
            NGUITools.SetActive(limitActivityBtn, false);
        }
        //活动开启
        if (activityController.GetShowOpenActivityList().Count > 0 )
        {
            // Shown while GetShowOpenActivityList has at least one entry.
            NGUITools.SetActive(activityBtn, true);
        }
        else
        {
            NGUITools.SetActive(activityBtn, false);
        }
        //战场秘宝开启
        if (activityController.GetShowOpenZCGActivityList().Count > 0)
        {
            NGUITools.SetActive(ZCGBtn, true);
        }
        else
        {
            NGUITools.SetActive(ZCGBtn, false);
        }
        //成长开启
        if (activityController.GetOpenGrowUpActivityList().Count > 0)
        {
            NGUITools.SetActive(growUpActivityBtn, true);
        }
        else
        {
            NGUITools.SetActive(growUpActivityBtn, false);
        }
        //活动红点
        if (activityController.IsNewClaim())
        {
            // Mirrors activityController.IsNewClaim; the ZCG and growth dots below use their own
            // checks.
            activityPoint.SetActive(true);
        }
        else
        {
            activityPoint.SetActive(false);
        }
        //活动红点
        if (activityController.IsNewClaimByType(ActivityType.CLAIM_ENERGY))
        {
            activityZCGPoint.SetActive(true);
        }
        else
        {
            activityZCGPoint.SetActive(false);
        }
        //成长活动
        if (activityController.IsGrowUpNewClaim())
        {
            growUpActivityPoint.SetActive(true);
        }
        else
        {
            growUpActivityPoint.SetActive(false);
        }
        //任务中心
        if (missionPoint)
        {
            if (missionController.IsNeedRedPoint())
            {
                missionPoint.SetActive(true);
            }
            else
            {
                missionPoint.SetActive(false);
            }
        }
        //首冲
        if (activityController.IsOpenActivity(ActivityType.PURCHASE_FRIST))
        {
            // Shown while the PURCHASE_FRIST activity is open; OnShowPurchaseFrist checks the same
            // condition before opening the panel.
            purchaseFristBtn.SetActive(true);
        }
        else
        {
            purchaseFristBtn.SetActive(false);
        }
        //首冲红点
        if (activityController.IsNewClaimByType(ActivityType.PURCHASE_FRIST))
        {
            purchaseFristPoint.SetActive(true);
        }
        else
        {
            purchaseFristPoint.SetActive(false);
        }
        //指引活动
        if (limitActivityController.GetTiroTypeList().Count > 0)
        {
            // Same pattern as the limit activity button: a non-empty tiro list and no examine
            // mode.
            if (!AccountControl.isExamineMode)
            {
                guideBtn.SetActive(true);
            }
            else
            {
                guideBtn.SetActive(false);
            }
        }
        else
        {
            guideBtn.SetActive(false);
        }
        //指引活动
        if (limitActivityController.IsNewClaimTiroType())
        {
            guidePoint.SetActive(true);
        }
        else
        {
            guidePoint.SetActive(false);
        }

        //船长限时活动
        LimitActivityData captainActivity = limitActivityController.GetLimitActivityData(19);
        // Each of the ids 19, 29 and 71 fetches one limit activity for its own item. The three
        // results are also kept for the first-login popup below.
        if (captainActivity != null)
        {
            if (!AccountControl.isExamineMode)
            {
                limitCaptainItem.gameObject.SetActive(true);
                // SetItemValue is called only while the item is shown, so a hidden item keeps its
                // previous data.
                limitCaptainItem.SetItemValue(captainActivity);
            }
            else
            {
                limitCaptainItem.gameObject.SetActive(false);
            }
        }
        else
        {
            limitCaptainItem.gameObject.SetActive(false);
        }
        //船只限时活动
        LimitActivityData shipActivity = limitActivityController.GetLimitActivityData(29);
        if (shipActivity != null)
        {
            if (!AccountControl.isExamineMode)
            {
                limitShipItem.gameObject.SetActive(true);
                limitShipItem.SetItemValue(shipActivity);
            }
            else
            {
                limitShipItem.gameObject.SetActive(false);
            }
        }
        else
        {
            limitShipItem.gameObject.SetActive(false);
        }
        //智能盾
        LimitActivityData limitbuyActivity = limitActivityController.GetLimitActivityData(71);
        if (limitbuyActivity != null)
        {
            if (!AccountControl.isExamineMode)
            {
                limitBuyItem.gameObject.SetActive(true);
                limitBuyItem.SetItemValue(limitbuyActivity);
            }
            else
            {
                limitBuyItem.gameObject.SetActive(false);
            }
        }
        else
        {
            limitBuyItem.gameObject.SetActive(false);
        }
        
        #endregion
        // activityStatus controls both this button and whether OnShowLuckeyDraw opens the panel.
        if (luckyDrawController.activityStatus)
        {
            luckydrawBtn.SetActive(true);
        }
        else
        {
            luckydrawBtn.SetActive(false);
        }
        if (luckyDrawController.isActivityRedPoint == 1)
        {
            luckydrawRedPoint.SetActive(true);
        }
        else
        {
            luckydrawRedPoint.SetActive(false);
        }

        // isFirstLogin is cleared only when at least one of the three activities exists, so with
        // none present later Refresh calls keep checking.
        if (limitActivityController.isFirstLogin)
        {
            if (captainActivity != null || shipActivity != null || limitbuyActivity != null)
            {
                limitActivityController.isFirstLogin = false;
                // Started on GameManager so the popup sequence keeps running even if this panel is
                // disabled while it waits.
                GameManager.GetInstance().StartCoroutine(
                    ShowLimitPanel(!(captainActivity == null),
                    !(shipActivity == null), !(limitbuyActivity == null)));
            }
        }


        if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea
            || AccountControl.GetInstance().GetAreaType() == AreaType.America
            || AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
        {
            notiBtn.SetActive(true);
        }
        else
        {
            notiBtn.SetActive(false);
        }

        FunctionShieldState functionstate =GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ActiveReward);

        // Examine mode hides this button even when the function is open; the medal, next-day and
        // online buttons below follow the same rule.
        if (functionstate == FunctionShieldState.Open && !AccountControl.isExamineMode)
        {
            activeRewardBtn.SetActive(true);
        }
        else
        {
            activeRewardBtn.SetActive(false);
        }
        // Outside Russian and Europe areas the share button is hidden whatever the function state.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian
            || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            FunctionShieldState isFuncState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShareMission);
            if (isFuncState != FunctionShieldState.Open)
            {
                shareMissionBT.SetActive(false);
            }
            else
            {
                shareMissionBT.SetActive(true);
            }
        }
        else
        {
            shareMissionBT.SetActive(false);
        }

        FunctionShieldState medalFunction =GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.Medal);
        if (medalFunction == FunctionShieldState.Open && !AccountControl.isExamineMode)
        {
            medalBtn.SetActive(true);
        }
        else
        {
            medalBtn.SetActive(false);
        }



        FunctionShieldState nextDayReward
            = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.nextDayReward);
        // This value can be overwritten by the next-day block further down when both next-day
        // references are set.
        if (nextDayReward == FunctionShieldState.Open && !AccountControl.isExamineMode)
        {
            nextdaybt.SetActive(true);
        }
        else
        {
            nextdaybt.SetActive(false);
        }

        FunctionShieldState onLineReward = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.OnLineReward);
        if (onLineReward == FunctionShieldState.Open && !AccountControl.isExamineMode)
        {
            onLineRewardbt.SetActive(true);
        }
        else
        {
            onLineRewardbt.SetActive(false);
        }

        //终极护盾
        FunctionShieldState advancedShellState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.AdvancedShell);
        if (advancedShellState != FunctionShieldState.Open)
        {
            advancedShellBtn.SetActive(false);
        }
        else
        {
            advancedShellBtn.SetActive(true);
        }



        // The red dot lights once the online reward countdown reaches zero or less.
        if (activityController.onlineReward.currentTimeByDouble <= 0)
        {
            redpoint.SetActive(true);
        }
        else
        {
            redpoint.SetActive(false);
        }

        FunctionShieldState nextDayRewardState
            = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.nextDayReward);

        if (getNextDayReward != null && nextdaybt != null)
        {
            if (nextDayRewardState == FunctionShieldState.Open)
            {
                // The next-day button and its mask need both isgetreward and isnewplayer to be
                // zero; the label text is still written in examine mode.
                if (activityController.isgetreward == 0 && activityController.isnewplayer == 0)
                {
                    if (AccountControl.isExamineMode)
                    {
                        nextdaybt.SetActive(false);
                        nextMaskSprite.SetActive(false);
                    }
                    else
                    {
                        nextdaybt.SetActive(true);
                        nextMaskSprite.SetActive(true);
                    }
                    int CurTime = (int)activityController.nextDayReward.currentTimeByDouble;
                    getNextDayReward.text = TimeManager.TimeToDayString(CurTime, false);
                }
                else
                {
                    nextdaybt.SetActive(false);
                    nextMaskSprite.SetActive(false);
                }


            }
            else
            {
                nextdaybt.SetActive(false);
                nextMaskSprite.SetActive(false);
            }
        }
        
        // Unity's null check skips this for layouts without the button; ShowLimitPanel repeats the
        // same width logic.
        if (factoryShipBtn)
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                factoryShipBtn.SetActive(false);
                factoryShipBg.width = 320;
            }
            else
            {
                factoryShipBtn.SetActive(true);
                factoryShipBg.width = 430;
            }
        }

        // The grids are repositioned after every toggle above, so hidden buttons leave no gaps.
        btnGrid.Reposition();
        activityGrid.Reposition();
        sGrid.Reposition();

        bottomGrid.Reposition();


        #region 重设按钮层背景的长度
        // Counts children whose own activeSelf is true; the list is fetched again on each
        // iteration.
        int j = 0;
        for (int i = 0; i < bottomGrid.GetChildList().Count; i++)
        {
            Transform chlidTran = bottomGrid.GetChildList()[i];

            if (chlidTran.gameObject.activeSelf)
            {
                j++;
            }
        }

        // The width is 119 plus 112 per active button; for example, 4 active buttons give 119 +
        // 448 = 567.
        bottomSprite.width = 119 + (112) * j; // 操作按钮界面

        #endregion

        FunctionShieldState functionPanelState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.MainMission);

        // While the MainMission function is closed the mission item is left as it was.
        if (functionPanelState == FunctionShieldState.Open)
        {
            List<MissionForPlayer> temp = missionController.GetMissionList(1);
            if ((temp != null) && (temp.Count > 0))
            {
                // SetActive is called only on a state change, and the first mission of list 1 is
                // written on every pass.
                if (mainMissionItem.gameObject.activeInHierarchy == false)
                {
                    NGUITools.SetActive(mainMissionItem.gameObject, true);
                }
                mainMissionItem.SetItemValue(temp[0]);
            }
            else if (mainMissionItem.gameObject.activeInHierarchy)
            {
                NGUITools.SetActive(mainMissionItem.gameObject, false);
            }
        }

        // A null dictionary is treated the same as an empty one and hides the entry.
        Dictionary<int, LuckyTreasureData> TreasureData=luckyTreasureController.GetActiviityDic();
        if(TreasureData==null||TreasureData.Count<1)
        {
            NGUITools.SetActive(LuckyTreasure.gameObject, false);

        }
        else
        {
            NGUITools.SetActive(LuckyTreasure.gameObject, true);

        }
    }

    /// <summary>
    /// Shows up to three popups one after another; each yield waits for ShowPanelCoroutine to
    /// finish before the next panel starts.
    /// </summary>
    private IEnumerator ShowLimitPanel(bool isShowCaptain, bool isShowShip, bool isShowBuy)
    {
        if (isShowCaptain)
        {
            // Captain and ship data are requested just before their panels open; the buy panel is
            // shown with no request.
            limitCaptainController.ApplyLimitCaptainData();
            yield return GameManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.LimitCaptainPanel));
        }
        if (isShowShip)
        {
            limitCaptainController.ApplyLimitShipData();
            yield return GameManager.GetInstance().StartCoroutine(
                PanelManager.GetInstance().ShowPanelCoroutine(Config.LimitShipPanel));

        }
        if (isShowBuy)
        {
            yield return GameManager.GetInstance().StartCoroutine(
                  PanelManager.GetInstance().ShowPanelCoroutine(Config.LimitBuyPanel));
        }

        // Repeats the area-dependent factory button layout after the popups have closed.
        if (factoryShipBtn)
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                factoryShipBtn.SetActive(false);
                factoryShipBg.width = 320;
            }
            else
            {
                factoryShipBtn.SetActive(true);
                factoryShipBg.width = 430;
            }
        }
    }

    /// <summary>
    /// Flipping isRoleIn first means a true value plays the close sound with RoleButtonIn, and
    /// false plays the open sound with RoleButtonOut.
    /// </summary>
    public void OnShowAndHideRoleButton()
    {

        isRoleIn = !isRoleIn;

        if (isRoleIn)
        {
            //关闭声音
            MusicManager.instance.Play(AudioConfig.UI_MenuBT_Close, null); ;


            roleAni.Play("RoleButtonIn");
        }
        else
        {
            //打开声音
            MusicManager.instance.Play(AudioConfig.UI_MenuBT_Open, null);            

            roleAni.Play("RoleButtonOut");
        }
    }

    /// <summary>
    /// Resets without playing an animation: a Y scale of 0 collapses the menu instantly, matching
    /// isMoreMenu being false.
    /// </summary>
    public void RestMoreBtn()
    {
        isMoreMenu = false;
        if (moreMenuAni != null)
        {
            moreMenuAni.transform.localScale = new Vector3(1, 0, 1);
        }
      
    }

    /// <summary>
    /// Same toggle-then-play pattern as the role button, using ShowChildMenu and HideChildMenu.
    /// </summary>
    public void OnShowAndHideChildMenu()
    {

        isChildMenu = !isChildMenu;

        if (isChildMenu)
        {
            childMenuAni.Play("ShowChildMenu");
        }
        else
        {
            childMenuAni.Play("HideChildMenu");
        }
    }

    /// <summary>
    /// Relayout runs on both show and hide, so buttons toggled since the last click are counted
    /// too.
    /// </summary>
    public void OnShowAndHideMoreMenu()
    {
        isMoreMenu = !isMoreMenu;
        if (isMoreMenu)
        {
            moreMenuAni.Play("ShowChildMenu");
        }
        else
        {
            moreMenuAni.Play("HideChildMenu");
        }

        
        //防止按钮数量变化导致的bug，他会重新计算位置和背景宽度
        sGrid.Reposition();
        #region  
        int j = 0;
        for (int i = 0; i < sGrid.GetChildList().Count; i++)
        {
            Transform chlidTran = sGrid.GetChildList()[i];

            if (chlidTran.gameObject.activeSelf)
            {
                j++;
            }
        }

        // The width is 50 plus 95 per active child; for example, 3 active children give 50 + 285 =
        // 335.
        moreSprite.width = 50 + (95) * j; // 隐藏按钮界面
        #endregion
    }
    /// <summary>
    /// ShowPanel may not create the panel right away, so the coroutine waits for it before
    /// selecting the fleet tab.
    /// </summary>
    public void OnShowFleet()
    {
        PanelManager.GetInstance().ShowPanel(Config.ShipHouse);

        GameManager.GetInstance().StartCoroutine(RefreshShipHousePanel());
    }

    /// <summary>
    /// Polls once per frame until GetPanel returns a ShipHousePanel, then turns on the fleet toggle
    /// and refreshes it.
    /// </summary>
    IEnumerator RefreshShipHousePanel()
    {
        ShipHousePanel panel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;

        while (panel == null)
        {
            panel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;

            yield return 1;
        }

        panel.toggleFleet.value = true;
        panel.Refresh();
    }

    public void OnShowSlotMachine()
    {
        PanelManager.GetInstance().ShowPanel(Config.TiroPanel);
    }

    /// <summary>
    /// Checks the same open state that controls purchaseFristBtn, so a stale click on a closed
    /// activity does nothing.
    /// </summary>
    public void OnShowPurchaseFrist()
    {
        if (activityController.IsOpenActivity(ActivityType.PURCHASE_FRIST))
        {
            PanelManager.GetInstance().ShowPanel(Config.PurchaseFristPanel);
        }
    }

    /// <summary>
    /// The panel is shown before ApplyLuckyDrawInfo is sent, and only while activityStatus is true.
    /// </summary>
    public void OnShowLuckeyDraw()
    {
        if (luckyDrawController.activityStatus)
        {
            PanelManager.GetInstance().ShowPanel(Config.LuckyDrawPanel);
            LuckyDrawAction.GetInstance().ApplyLuckyDrawInfo();
        }
    }

    public void OnShowSevenDayActivity()
    {
        GameManager.GetInstance().StartCoroutine(
            activityController.ShowActivityPanel(ActivityController.ActivityPanelType.Activity, ActivityType.SEVEN_DAY));

    }

    public void OnShowShareMissionPanel()
    {
        PanelManager.GetInstance().ShowPanel(Config.ShareMissionPanel);
        //发送分享过去
        ShareMissionAction.GetInstance.ApplyShareMissonGo();
    }

    /// <summary>
    /// Requests persist-time data after opening the attendance panel, the same request Show makes.
    /// </summary>
    public void OnShowOnLineReward()
    {
        PanelManager.GetInstance().ShowPanel(Config.AttendancePanel);
        PersistTimeAction.GetInstance().GetPersistTimeData();
    }
    public void OnShowNextDayReward()
    {
        PanelManager.GetInstance().ShowPanel(Config.GetNextDayRewardPanel);

    }

    /// <summary>
    /// manageOfficer is set before the shared captain and sailor panel opens; OnShowSailors differs
    /// only in the position.
    /// </summary>
    public void OnShowCaptains()
    {
        schoolController.manageOfficer = OfficialPosition.Captain;
        PanelManager.GetInstance().ShowPanel(Config.ManagCaptainSailorPanel);
    }

    public void OnShowSailors()
    {
        schoolController.manageOfficer = OfficialPosition.Sailor;
        PanelManager.GetInstance().ShowPanel(Config.ManagCaptainSailorPanel);
    }

    /// <summary>
    /// Uses a fixed level of 15 rather than an open info entry; lower levels get tip 2000 instead
    /// of the panel.
    /// </summary>
    public void OnShowFactory()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        if(player.level>=15)
        {
            shipFactoryController.ApplyShipFactoryData();
            PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel);

        }
        else
        {
            TipManager.GetInstance().ShowTip(2000);
        }
    }
    /// <summary>
    /// 
    /// </summary>
    /// <param name="officialPos"> 1 队长 2 船员</param>
    /// <returns></returns>
private IEnumerator RefreshAcademyPanel(OfficialPosition officialPos)
    {
        // Same per-frame polling as RefreshShipHousePanel; the position is then written to both
        // the panel and the school handler before Refresh.
        SchoolPanel panel =PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        while (panel == null)
        {
            panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;

            yield return 1;
        }

        panel.officialPosition = officialPos;
        schoolController.manageOfficer = officialPos;
        panel.Refresh();
    }

    public void ShowAndHideIcons()
    {
    }

    public void OnChat()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChatPanel);
    }

    /// <summary>
    /// Asks for mission list 2 before opening the mission panel; Show asks for list 1.
    /// </summary>
    public void OnMissionMain()
    {
        MissionController missionController = (MissionController)GameManager.GetInstance().GetPlayer()
             .GetHandler(HandlerType.MISSION);
        MissionAction.GetInstance().ApplyMission(2);
        PanelManager.GetInstance().ShowPanel(Config.MissionPanel, true);
    }

    public void OnShowOption()
    {
        // The exchange state is requested before the options panel opens.
        SystemOptionAction.GetInstance().ApplyDuiHuanState();
        PanelManager.GetInstance().ShowPanel(Config.SystemOptionPanel, true);
    }

    public void OnShowHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.NONE);
    }
    
    #region 充值
    public void ShowVip()
    {
        GameManager.GetInstance().StartCoroutine(showVipIE());
    }

    /// <summary>
    /// Waits for the recharge panel coroutine to finish so that GetPanel finds it before
    /// ShowVipPanel is called.
    /// </summary>
    private IEnumerator showVipIE()
    {

        yield return GameManager.GetInstance().StartCoroutine(
				     PanelManager.GetInstance().ShowPanelCoroutine(Config.ChongZhiPanel, true));
        ;
        BasePanel panel = PanelManager.GetInstance().GetPanel(Config.ChongZhiPanel);
        (panel as ChongZhiPanel).ShowVipPanel();

    }
    #endregion
    
    #region 邮件
    public void OnMail()
    {
        PanelManager.GetInstance().ShowPanel(Config.MailPanel, true);

    }
    #endregion

    #region 好友
    /// <summary>
    /// Open info 28 gives both the required level and the notice text shown when the player is
    /// below it.
    /// </summary>
    public void OnFriend()
    {
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo(28);
        if (GameManager.GetInstance().GetPlayer().level >= info.lv)
        {
            PanelManager.GetInstance().ShowPanel(Config.FriendsPanel);

            FriendAction.GetInstance().GetFriendsInfo();
        }
        else
        {
            string preFix = info.notice;
            TipManager.GetInstance().ShowFloatTip(preFix);
        }

    }
    #endregion

    #region 终极护盾
    /// <summary>
    /// The shell data request is delayed 0.5 seconds after the panel is shown, on a GameManager
    /// coroutine.
    /// </summary>
    public void OnShell()
    {
        PanelManager.GetInstance().ShowPanel(Config.AdvancedShellPanel);
        GameManager.GetInstance().StartCoroutine(WaitGetShell());
    }
    IEnumerator WaitGetShell()
    {
        yield return new WaitForSeconds(0.5f);
        AdvancedShellAction.GetInstance().ApplyGetShell();
    }
    #endregion

    #region 公会
    /// <summary>
    /// NeedShowPanel is set before EnterGuild; when the player's level is below open info 29, the
    /// notice tip appears instead.
    /// </summary>
    public void OnGuild()
    {
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo(29);
        if (GameManager.GetInstance().GetPlayer().level >= info.lv)
        {
            guildController.NeedShowPanel = true;
            GuildAction.GetInstance().EnterGuild();
        }
        else
        {
            string preFix = info.notice;
            TipManager.GetInstance().ShowFloatTip(preFix);
        }
    }

    #endregion

    #region 成就
    public void OnHonor()
    { 
        // Shows tip 19, the same tip as OnAchievement and NoFun.
        TipManager.GetInstance().ShowTip(19);
    }
    #endregion

    #region 关卡
    /// <summary>
    /// NeedShowWorldMap is set before GuankaMapPanel is shown.
    /// </summary>
    public void OnGuanka()
    {
        GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA)
            as GuankaController;
        guankaController.NeedShowWorldMap = true;
        PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel);
    }
    #endregion

    public void ShowActiveRrewardPanel()
    {
        PanelManager.GetInstance().ShowPanel(Config.ActiveRrewardPanel);
    }

    #region 跳转到PVP
    public void GoPVP()
    {
        PanelManager.GetInstance().ShowPanel(Config.PvpPanel);
    }

    public void OnBuyEnergy()
    {
        ShopAction.GetInstance().ApplyGemForEnergy();
    }

    private void OnBackpack()
    {
        PanelManager.GetInstance().ShowPanel(Config.BackpackPanel, true);
    }

    /// <summary>
    /// The activity list is requested before the panel is shown.
    /// </summary>
    public void OnLimitActivity()
    {
        limitActivityController.ApplyLimitActivityList();
        PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel, true);
    }

    /// <summary>
    /// Uses entry 0 from LuckyTreasureAction: its type is logged, made the current type and flagged
    /// for update, then requested.
    /// </summary>
    public void OnLuckyTreasureActivity()
    {
        if (luckyTreasureController != null)
        {
            LuckyTreasureData treasureData = LuckyTreasureAction.GetInstance().GetLuckyTreasureData(0);
            Debug.Log("delta ===========" + treasureData.Type);
            luckyTreasureController.CurrentType = (LuckyTreasureType)treasureData.Type;
            luckyTreasureController.IsUpdateData = true;
            LuckyTreasureAction.GetInstance().ApplayLuckyTreasure(treasureData.Type);
        }
    }

    /// <summary>
    /// The fund coroutine runs on PanelManager rather than GameManager.
    /// </summary>
    public void OnFund()
    {
        PanelManager.GetInstance().StartCoroutine(activityController.ShowFund());
    }

    /// <summary>
    /// Each of these properties resolves its handler on every read with as, giving null if the
    /// handler is missing or of another type.
    /// </summary>
    private ClimbingController climbingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController; }
    }
    private LimitActivityController limitActivityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }
    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }
    private ArtBookController artBookController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController; }
    }
    private SchoolHandler schoolController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; }
    }
    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }

    private LuckyTreasureController luckyTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }
    #endregion

    #region 世界boss
    public void ClickWorldBoss()
    {
        WorldBossAction.GetInstance().ApplyInfo();
        WorldBossAction.GetInstance().ApplyTopRank();

        PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel);
    }
    #endregion


    LimitCaptainController limitCaptainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LimitCaptain) as LimitCaptainController; }
    }

    ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }

    ShareMissionController sharemissioncontroller
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission) as ShareMissionController; }
    }
    private LuckyDrawController luckyDrawController
    {
        get { return (LuckyDrawController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyDraw); }
    }
    /// <summary>
    /// Sets the flag exposed by IsAniFinish.
    /// </summary>
    private void AnimationFinish()
    {
        isAniFinish = true;
    }



    #region UI事件
    /// <summary>
    /// AddEMP
    /// </summary>
    void AddEMP()
    {

    }
    /// <summary>
    /// If the recharge panel already exists it is shown and switched to its recharge view;
    /// otherwise it is only shown.
    /// </summary>
    public void OnRecharge()
    {
        BasePanel panel = PanelManager.GetInstance().GetPanel(Config.ChongZhiPanel);
        if (panel != null)
        {
            PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, true);
            (panel as ChongZhiPanel).ShowChongZhiPanel();
        }
        else
        {
            PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, true);
        }
    }
    /// <summary>
    /// 仓库
    /// </summary>
    public void OnPacks()
    {
        PacksWindow.SetActive(true);
    }

    /// <summary>
    /// 关闭仓库
    /// </summary>
    public void ClosedPacks()
    {
        PacksWindow.SetActive(false);
    }

    #region 控制机械按钮
    /// <summary>
    /// Expects OpenFunction to hold at least one entry; it only ever activates entry 0, and never
    /// hides it.
    /// </summary>
    public void OpenBtn()
    {
        if (guideController.IsFinishGuide(GuideType.Guanka))
        {
            if (OpenFunction[0] != null)
            {
                OpenFunction[0].SetActive(true);
            }
        }
    }
    #endregion

    /// <summary>
    /// 成就
    /// </summary>
    public void OnAchievement()
    {
        TipManager.GetInstance().ShowTip(19);
    }

    /// <summary>
    /// 活动
    /// </summary>
    public void OnActivity()
    {
        // All three activity handlers start ShowActivityPanel on GameManager and differ only in
        // panel type.
        GameManager.GetInstance().StartCoroutine(activityController.ShowActivityPanel(
            ActivityController.ActivityPanelType.Activity));
    }
    /// <summary>
    /// 成长活动
    /// </summary>
    public void OnGrowUpActivity()
    {
        GameManager.GetInstance().StartCoroutine(activityController.ShowActivityPanel(
            ActivityController.ActivityPanelType.GrowUp));
    }
    public void OnZCGActivity()
    {
        GameManager.GetInstance().StartCoroutine(activityController.ShowActivityPanel(ActivityController.ActivityPanelType.ZCG));

    }

    public void OnStoredValueRanking()
    {
        PanelManager.GetInstance().ShowPanel(Config.StoredValueRanking, true);
    }

    #endregion
    #region 按钮回调
    #region 右下功能按钮
    /// <summary> 
    /// 竞技场
    /// </summary>
    public void OnArena()
    {
        // Requests the opponent search and the player's fleet before ArenaPanel opens.
        arenaController.ApplySeachPlayer();
        arenaController.ApplySelfFleet();
        PanelManager.GetInstance().ShowPanel(Config.ArenaPanel);
    }
    /// <summary>
    /// 图鉴
    /// </summary>
    public void OnArtBook()
    {
        // Requests lit warship entries before the ship book opens.
        artBookController.ApplyLightArtBookList(ArtBookType.WARSHIP);
        PanelManager.GetInstance().ShowPanel(Config.ShipBookPanel, true);
    }
    /// <summary>
    /// 勋章
    /// </summary>
    public void OnMedal()
    {
        // Two gates: the Medal function must be open (otherwise tip 50013), then the level from
        // open info 30 (otherwise its notice).
        FunctionShieldState isFuncState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.Medal);
        if (isFuncState == FunctionShieldState.Open)
        {
            ConstructionOpenInfo data = ConstructionPool.GetOpenInfo(30);
            if (GameManager.GetInstance().GetPlayer().level >= data.lv)
            {
                medalController.ApplyMedalData();
                PanelManager.GetInstance().ShowPanel(Config.MedalPanel);
            }
            else
            {
                string preFix = data.notice;
                TipManager.GetInstance().ShowFloatTip(preFix);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50013);
        }
    }
    #endregion
    /// <summary>
    /// NoFun
    /// 功能未开放
    /// </summary>
    public void NoFun()
    {
        TipManager.GetInstance().ShowTip(19);
    }
    #endregion

    #region 底部按钮栏

    /// <summary>
    /// The animation is chosen from the old IsDown before it flips. Starting from false, the first
    /// call plays ShowDown backwards and sets the arrow to 0, and the second plays forward with the
    /// arrow at -180.
    /// </summary>
    public void ShowDown()
    {
        PlayDownAni();
        IsDown = !IsDown;
    }

    private bool IsDown = false;

    /// <summary>
    /// Reverse playback needs the ShowDown state's time set to the clip length and its speed set to
    /// -1 before playing; the forward branch sets speed 1 and calls Play() without a clip name.
    /// </summary>
    private void PlayDownAni()
    {
        Animation ani = MenuGroup.GetComponent<Animation>();
        if (IsDown)
        {
            ani["ShowDown"].speed = 1;
            ani.Play();
            DownSprite.transform.localEulerAngles = new Vector3(0, 0, -180);
        }
        else
        {
            ani["ShowDown"].time = ani["ShowDown"].clip.length;
            ani["ShowDown"].speed = -1;
            ani.Play("ShowDown");
            DownSprite.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    public void ShowDownTo(bool t_Down)
    {

    }

    #region 功能标识
    /// <summary>
    /// 可制造蓝图
    /// </summary>
    public void CkeckCondition()
    {
        // Looks up the blueprint and ship house handlers and the ship house build view.
        ShipBluePrintsController shipBluePrintsController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;

        BuildView buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.SHIPHOUSE);
    }


    #endregion
    #endregion

    /// <summary>
    /// The base Init finishes before the island data is reset and the anchors are applied.
    /// </summary>
    public override IEnumerator Init()
    {
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
        islandPanel.ReSetData();
        RefreshAnchor();
    }
    /// <summary>
    /// 爬塔
    /// </summary>
    public void OnClimbingTower()
    {
        PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel, true);
    }

    public void OnNotification()
    {
        // This is the one panel in this class opened with false as the second ShowPanel argument.
        PanelManager.GetInstance().ShowPanel(Config.NotificationPanel, false);
    }


    public void OnRank()
    {
        PanelManager.GetInstance().ShowPanel(Config.RankPanel, true);
    }
    /// <summary>
    /// 打开智能盾界面
    /// </summary>
    public void ShowLimitBuy()
    {
        PanelManager.GetInstance().ShowPanel(Config.LimitBuyPanel, true);


    }


    #region 刘海屏适配
    /// <summary>
    /// The five anchors below are set by RefreshAnchor; each is checked for null, so any can be
    /// left unassigned.
    /// </summary>
    [SerializeField]
    public UIAnchor topRightAnchor;
    [SerializeField]
    public UIAnchor leftTopAnchor;
    [SerializeField]
    public UIAnchor bottomRightAnchor;
    [SerializeField]
    public UIAnchor bottomLeftAnchor;
    [SerializeField]
    public UIAnchor missionAnchor;
    /// <summary>
    /// Uses the device check to choose between two sets of offsets. On matching devices left
    /// anchors move 40 right and right anchors 40 left; bottomRight also rises to 47 instead of 25,
    /// and topRight keeps -23 in both sets.
    /// </summary>
    public void RefreshAnchor()
    {
        bool isx = IphoneX.IsIphoneX();
        if (isx)
        {
            if (topRightAnchor != null)
            {
                topRightAnchor.pixelOffset = new Vector2(-40f, -23);
                topRightAnchor.enabled = true;
            }
            if (leftTopAnchor != null)
            {
                leftTopAnchor.pixelOffset = new Vector2(40, 0);
                leftTopAnchor.enabled = true;
            }
            if (bottomRightAnchor != null)
            {
                bottomRightAnchor.pixelOffset = new Vector2(-40, 47);
                bottomRightAnchor.enabled = true;
            }
            if (bottomLeftAnchor != null)
            {
                bottomLeftAnchor.pixelOffset = new Vector2(40, 22);
                bottomLeftAnchor.enabled = true;
            }
            if (missionAnchor != null)
            {
                missionAnchor.pixelOffset = new Vector2(40, 22);
                missionAnchor.enabled = true;
            }
        }
        else
        {
            if (topRightAnchor != null)
            {
                topRightAnchor.pixelOffset = new Vector2(0f, -23);
                topRightAnchor.enabled = true;
            }
            if (leftTopAnchor != null)
            {
                leftTopAnchor.pixelOffset = new Vector2(0, 0);
                leftTopAnchor.enabled = true;
            }
            if (bottomRightAnchor != null)
            {
                bottomRightAnchor.pixelOffset = new Vector2(0, 25);
                bottomRightAnchor.enabled = true;
            }
            if (bottomLeftAnchor != null)
            {
                bottomLeftAnchor.pixelOffset = new Vector2(0, 0);
                bottomLeftAnchor.enabled = true;
            }
            if (missionAnchor != null)
            {
                missionAnchor.pixelOffset = new Vector2(0, 0);
                missionAnchor.enabled = true;
            }
        }
    }
    #endregion
    /// <summary>
    /// Forwards to the SDK's static invitation call; Refresh shows this button only for the Germany
    /// area.
    /// </summary>
    public void EFun_FBinvite()
    {
        EFunGameSdk.EFun_Invitation();
    }

}
