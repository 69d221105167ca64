/*
 * Runs a whole battle from start to finish and hands its result to the controller for the current
 * battleMode. StartBattle starts StartBattleE, which clears panels, builds both fleets through
 * InitBattle, loads the "Battle" scene, waits for the advanced shell data and then starts music
 * and timers. Once the fight is decided, EndBattle reports the outcome in a way that differs for
 * each mode, resets ship stats and empties both corps. ChangeSceneE or ChangeSceneS then load back
 * through "Loading" to "IsLand", open the right panel and reset battleMode to GUANKA. The two
 * corps, battleMode, the static gameState and remainingTime are the state shared between these
 * steps. PeakArena chains up to three rounds: EndBattle records the round's result in battlestate
 * and calls StartBattle again, and PeakArenaBattle rebuilds the fleets from that result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Battle handler that the player's handler table finds through GetHanderType. Each mode-specific
/// controller is looked up again from GameManager's player on every access through the private
/// properties below, so nothing here keeps a reference to them between calls.
/// </summary>
public class BattleController : IHandler
{
    /// <summary>
    /// Loaded into remainingTime.currentTime each time the Battle scene has finished loading,
    /// whichever branch of StartBattleE runs.
    /// </summary>
    public const int BattleTime = 90;
    private Player player;
    /// <summary>
    /// Created by Init, so Init must run before StartBattleE uses it. Its Stop flag is set by
    /// StopBattle, StartUseSkill and the AwakenChallenge reborn path in EndBattle. EndUseSkill and
    /// ContinueBattle clear it again.
    /// </summary>
    public MyTime remainingTime;
    /// <summary>
    /// Read by EndBattle to choose the result sent for most modes and the win or lose jingle. The
    /// PeakArena branch overwrites it, and the cross-nation branches use it to break a 0 to 0 hp
    /// tie.
    /// </summary>
    public bool IsWin = false;

    /// <summary>
    /// InitBattle resets it. In the cross-server and cross-nation branches of EndBattle it forces
    /// the player's hp total to 0 and is then cleared. In AwakenChallenge it chooses showing the
    /// result over the reborn tip.
    /// </summary>
    public bool isGiveUp = false;

    /// <summary>
    /// Passed to the climbing-tower and military-rank end calls in EndBattle and reset to false
    /// right after each of them.
    /// </summary>
    public bool isJumpFight = false;

    /// <summary>
    /// The reward containers and counters below are emptied by ClearData before each Battle scene
    /// load.
    /// </summary>
    public Dictionary<int, int> Goods = new Dictionary<int, int>();
    public Dictionary<int, int> firstRewardGoods = new Dictionary<int, int>();

    public List<Currency> Reward_Currency = new List<Currency>();

    public int ExpNum = 0;
    public int CaptainPoint = 0;

    /// <summary>
    /// InitBattle refills both corps and EndBattle empties them. This class never swaps in new
    /// instances, so anything holding a reference to them sees each new battle's ships.
    /// </summary>
    public FightCorps selfFightCorps = new FightCorps();
    public FightCorps enemyFightCorps = new FightCorps();

    /// <summary>
    /// Must be set before StartBattle because InitBattle, EndBattle and ChangeSceneE all switch on
    /// it. ChangeSceneE and ChangeSceneS put it back to GUANKA.
    /// </summary>
    public BattleMode battleMode = BattleMode.GUANKA;

    /// <summary>
    /// PeakArena round record. EndBattle writes it after each round and PeakArenaBattle reads it to
    /// decide which fleets meet next. In round one, fleets are built only when it equals
    /// BattleState.none.
    /// </summary>
    public BattleState battlestate;

    /// <summary>
    /// StartUseSkill hides the captain icon only when this is true and the casting ship is the
    /// player's own.
    /// </summary>
    public bool isSpellView = true;

    public string SkyBoxName;
    public string WaterName;

    /// <summary>
    /// Reset by ClearData and sent as the battle's damage to WorldBossAction.EndBattleForBoss when
    /// a WorldBoss fight ends.
    /// </summary>
    public int DamageValue = 0;

    public bool IsCanSelectAutoUseSpell = true;

    /// <summary>
    /// Reset to false by InitBattle at the start of every battle.
    /// </summary>
    public bool isCanFire = false;
    public bool isSpellCaptain = false;

    /// <summary>
    /// Static, so every BattleController shares it. EndBattle uses FightStatus.End as a once-only
    /// guard, and StartUseSkill and EndUseSkill switch it to UseSkill and back to Battle.
    /// </summary>
    public static FightStatus gameState;

    /// <summary>
    /// Set to true as the last step of EndBattle. InitBattle and the start of ChangeSceneE set it
    /// back to false.
    /// </summary>
    public bool isNeedDestoryExitTip = false;

    /// <summary>
    /// The first battle creates it through TimeManager.PushTime(0f). Later battles reuse the same
    /// timer by resetting currentTime to 0 instead of pushing another one.
    /// </summary>
    public ADDTime battleTime = null;
    public long curBattleStartTime = 0;
    /// <summary>
    /// Cleared and refilled by InitPvpFightProperty for every battle, so a bonus from an earlier
    /// PvP fight does not carry over into a PvE one.
    /// </summary>
    public PvpPlusFightProperty myPvpPlusFightProperty = new PvpPlusFightProperty();
    /// <summary>
    /// Holds the ship whose skill is being played, from StartUseSkill until EndUseSkill sets it
    /// back to null.
    /// </summary>
    public AbsWarship curSpellShip = null;

    /// <summary>
    /// Records what gameState was just before StartUseSkill switched it to UseSkill.
    /// </summary>
    private FightStatus LastState = FightStatus.Battle;

    /// <summary>
    /// Only stores the player. Init must still run to create remainingTime, which StartBattleE and
    /// the skill methods need.
    /// </summary>
    public BattleController(Player oPlayer)
    {
        player = oPlayer;
    }

    /// <summary>
    /// Forwarded from the awaken-challenge controller. ContinueBattle reads it so the timer stays
    /// stopped while the reborn prompt that EndBattle raised is open.
    /// </summary>
    public bool BattleInRebornState
    {
        get { return warShipAwakenChallengeController.BattleInRebornState; }
    }

    /// <summary>
    /// Looked up again on each access. StartBattle uses it to switch off plot playback before a
    /// fight.
    /// </summary>
    private PlotController plotController
    {
        get
        {
            return (PlotController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT);
        }
    }

    private ResourceGuankaController resourceGuankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController;
        }
    }

    /// <summary>
    /// Identifies this handler as HandlerType.BATTLE in the player's handler table.
    /// </summary>
    public HandlerType GetHanderType()
    {
        return HandlerType.BATTLE;
    }

    /// <summary>
    /// Creates the countdown timer at 0 with isInTimeScale true and NeedMinus false. StartBattleE
    /// sets its real starting value once the scene has loaded.
    /// </summary>
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        remainingTime = TimeManager.GetInstance().AddTime(0);
        remainingTime.isInTimeScale = true;
        remainingTime.NeedMinus = false;
    }

    /// <summary>
    /// Reports true unconditionally.
    /// </summary>
    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// Starts the loading screen and hides the player title before any unloading happens, so the
    /// scene swap below runs behind the loading screen. Each yield on a PanelManager coroutine
    /// waits for that coroutine to finish before going on.
    /// </summary>
    public IEnumerator StartBattleE()
    {
        LoadingControl.GetInstance().StartLoading(1, false, 1f);
        PlayerTitle.GetInstance().HidePlayerTitle();

        ToScene.GetInstance().ReadyShowScene();

        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));

        //战斗开始前关闭背景音乐
        MusicManager.instance.StopAll();

        // Outside test mode, the ship-house team at index 1 of All_Ship_TeamList becomes the
        // active WarShipTeam before InitBattle reads it to fill selfFightCorps. Test mode keeps
        // whatever team is already set.
        if (!GameManager.GetInstance().IsTest)
        {
            ShipHouseController shipHouseController = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
            shipHouseController.WarShipTeam = shipHouseController.All_Ship_TeamList[1];

            // InitBattle runs before ClearData, so ClearData's ClearShipDamage zeroes the damage
            // counters of the ships that were just placed in the corps.
            InitBattle();
            ClearData();
            // Yielding the async operation suspends this coroutine until the Battle scene has
            // fully loaded.
            yield return Application.LoadLevelAsync("Battle");

            // Assets left over from the previous scene are released only after the new scene is in
            // place, and a managed GC follows. The timer is set only after these loading steps.
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
            remainingTime.currentTime = BattleTime;
            
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.FightPanel, false, true));
        }
        else
        {
            InitBattle();
            ClearData();
            yield return Application.LoadLevelAsync("Battle");

            //先清理掉所有资源
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
            remainingTime.currentTime = BattleTime;
            
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.FightPanel, false, true));
        }

        // InitBattle set getShellOver to false and, outside FightDemo, sent ApplyFightShellInfo.
        // This loop yields one frame at a time until getShellOver turns true. FightDemo and test
        // mode skip the wait.
        while (!advancedShellController.getShellOver && battleMode != BattleMode.FightDemo && !GameManager.GetInstance().IsTest)
        {
            
            yield return 1;
        }
        // Bullet and effect systems are initialised only after the scene is loaded and the shell
        // data has arrived, and then the loading screen is closed.
        BulletController.Instance.Init();
        EffectController.instance.Init();
        LoadingControl.GetInstance().EndLoading(1);
        // IsUseDefaultView is true only for FightDemo and GUANKA. Those modes get the battleBegin
        // clip here and a random PvE track after the scene is shown, and other modes get neither.
        if (IsUseDefaultView())
        {
            MusicManager.instance.PlayMusic(AudioConfig.battleBegin);
        }
        // FightDemo waits for the info text coroutine, refreshes the current panel and starts its
        // scripted plot. Every other mode calls ShowToScene with the default-view flag.
        if (battleMode == BattleMode.FightDemo)
        {
            yield return GameManager.GetInstance().StartCoroutine(ToScene.GetInstance().ShowInfo(Config.ConfigString[187]));
            PanelManager.GetInstance().RefrushCurrentPanel();
            FightDemoManger.GetInstance().StartPlot();
        }
        else
        {
            ToScene.GetInstance().ShowToScene(IsUseDefaultView());
        }
        

        if (IsUseDefaultView())
        {
            MusicManager.instance.RandomPlayPVE();
        }

        // battleTime is created once and reused, so only its currentTime is reset on later
        // battles.
        if (battleTime == null)
        {
            battleTime = TimeManager.GetInstance().PushTime(0f);
        }
        else
        {
            battleTime.currentTime = 0;
        }

        //设置战斗速度
        Time.timeScale = GameManager.GetInstance().FightTimeScale;
    }

    /// <summary>
    /// Turns off plot playback and runs StartBattleE on GameManager's coroutine host. PeakArena
    /// rounds also re-enter through this method from EndBattle.
    /// </summary>
    public void StartBattle()
    {
		plotController.PlayPlot = false;
        Debug.Log("StartBattle");
        GameManager.GetInstance().StartCoroutine(StartBattleE());
    }

    /// <summary>
    /// mapId is not used. Enemy data comes from whichever controller matches battleMode.
    /// </summary>
    public void OnApplyStartBattle(ushort mapId)
    {
        StartBattle();
    }

    public void EndBattle()
    {
        // Checked before the End guard so the shell cost is sent once per battle and not for
        // FightDemo. The enemy fire count is halved by integer division, so 7 enemy shots are sent
        // as 3.
        if (battleMode != BattleMode.FightDemo && gameState != FightStatus.End)
        {
            AdvancedShellAction.GetInstance().ApplyShellCost((int)battleMode, advancedShellController.myFireCount, advancedShellController.enemyFireCount / 2);
        }
        
        // PeakArena keeps the enemy id because EndBattle may start another round against the same
        // opponent. Every other mode resets it to "0".
        if (battleMode != BattleMode.PeakArena)
        {
            advancedShellController.enemyID = "0";
        }
        // Runs before the guard, so even a repeated call puts the game back to normal speed.
        Time.timeScale = 1;
        // gameState is set to End only here, so a second call for the same battle returns at this
        // point and reports nothing twice.
        if (gameState == FightStatus.End)
        {
            return;
        }
        gameState = FightStatus.End;
        {
            ShipController.Instance.DestroyAllBlood();
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // selfcurhp and enemycurhp collect raw hp totals for the cross-server and cross-nation
        // branches. tempf and tempeninfo collect each enemy ship with its hp ratio for the
        // cross-nation branches.
        float selfcurhp = 0;
        float enemycurhp = 0;
        List<int> tempeninfo = new List<int>();
        List<AbsWarship> tempf = new List<AbsWarship>();

        
        switch (battleMode)
        {
            // A GUANKA loss only shows the battle report. A win scores stars from ships lost: no
            // losses with at least one ship alive gives 3, one loss gives 2, anything else gives
            // 1. For example, 5 ships with 4 alive gives 2 stars. With an empty fleet, 0 alive
            // fails the first test and 0 losses is not 1, so the result is 1.
            case BattleMode.GUANKA:
                if (!IsWin)
                {
                    GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
                    PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true);
                }
                else
                {
                    GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
                    ShipHouseController shipHouseController = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
                    int star = 0;
                    int maxShipCount = selfFightCorps.GetShipList().Count;
                    int arliveshipnum = selfFightCorps.GetAliveWarshipList().Count;
                    if (arliveshipnum > 0 && (maxShipCount - arliveshipnum == 0))
                        star = 3;
                    else if ((maxShipCount - arliveshipnum == 1))
                        star = 2;
                    else
                        star = 1;
                    if (guankaController.CurrentMapInfo.IsBossStage)
                    {
                        RankController rankController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
                    }

                    // When at least two maps exist, winning the stage that is reference-equal to
                    // MapList[1] always scores 3 stars, whatever was lost.
                    if (guankaController.MapList.Count >= 2)
                    {
                        if (guankaController.CurrentMapInfo == guankaController.MapList[1])
                        {
                            star = 3;
                        }
                    }

                    guankaController.StarNum = star;
                    // The star count is stored on the controller and sent with the map id narrowed
                    // to short and the stars narrowed to byte.
                    GuankaAction.GetInstance().GuankaEnd((short)guankaController.CurrentMapInfo.id, (byte)star, 0);
                }
                break;

            case BattleMode.ArenaFight:
                arenaController.ApplyEndChallenge(IsWin);
                break;

            // Surrender ends the whole PeakArena challenge as a loss. Otherwise each side's
            // survivors and their current hp are copied into the peak arena controller, where
            // InitBattle and PeakArenaBattle read them for the next round.
            case BattleMode.PeakArena:
                if (peakarenaController.issurrender == true)
                {
                    IsWin = false;
                    peakarenaController.ApplyEndChallenge(IsWin);
                }
                else
                {
                    int maxShipselfCount = selfFightCorps.GetShipList().Count;
                    int maxShipenemyCount = enemyFightCorps.GetShipList().Count;
                    int arliveselfshipnum = selfFightCorps.GetAliveWarshipList().Count;
                    int arliveenemyshipnum = enemyFightCorps.GetAliveWarshipList().Count;
                    List<AbsWarship> tenemyList = peakarenaController.GetEnemyWarshipListCorps();
                    List<AbsWarship> tenemyList2 = peakarenaController.GetEnemyWarshipListCorps2();
                    peakarenaController.selfAliveWarShip.Clear();
                    peakarenaController.enemyAliveWarShip.Clear();
                    // restselfhp is first padded with zeros to the survivor count and then
                    // overwritten, so entry i always matches selfAliveWarShip[i]. The enemy block
                    // below keeps the same index alignment.
                    if (arliveselfshipnum > 0)
                    {
                        peakarenaController.selfBattleShipList.Clear();
                        peakarenaController.restselfhp.Clear();
                        for(int ms = 0; ms < arliveselfshipnum;ms++)
                        {
                            peakarenaController.restselfhp.Add(0);
                            peakarenaController.selfAliveWarShip.Add(selfFightCorps.GetAliveWarshipList()[ms]);
                        }
                        List<AbsWarship> sxm = selfFightCorps.GetAliveWarshipList();
                        for(int hp = 0; hp < sxm.Count; hp++)
                        {
                            peakarenaController.restselfhp[hp] = (int)sxm[hp].GetMyFightProperty().hp;
                        }
                    }
                    if(arliveenemyshipnum > 0)
                    {
                        peakarenaController.enemyBattleShipList.Clear();
                        peakarenaController.restenemyhp.Clear();
                        for(int es = 0; es < arliveenemyshipnum;es++)
                        {
                            peakarenaController.restenemyhp.Add(0);
                            peakarenaController.enemyAliveWarShip.Add(enemyFightCorps.GetAliveWarshipList()[es]);
                        }
                        List<AbsWarship> exm = enemyFightCorps.GetAliveWarshipList();
                        for(int ehp = 0; ehp < exm.Count;ehp++)
                        {
                            peakarenaController.restenemyhp[ehp] = (int)exm[ehp].GetMyFightProperty().hp;
                        }
                    }

                    // Round one: if the player is wiped out while the enemy survives, the state
                    // becomes Self_Enemy_0_1 and round two starts with secondBattle 1. If the
                    // enemy is wiped out, either the challenge is won at once (the enemy had only
                    // one fleet, flagged by battle_fleet_null), or the state becomes
                    // Self_Enemy_1_0 and round two starts with secondBattle 2.
                    if (peakarenaController.battleNums == 1)
                    {
                        if (arliveselfshipnum == 0 && arliveenemyshipnum != 0)
                        {
                            battlestate = BattleState.Self_Enemy_0_1;
                            peakarenaController.battleNums += 1;
                            peakarenaController.secondBattle = 1;
                            // StartBattleE runs only up to its first yield during this call.
                            // InitBattle for the next round therefore executes after the rest of
                            // EndBattle has reset hp and cleared both corps.
                            StartBattle();
                        }
                        else if (arliveselfshipnum != 0 && arliveenemyshipnum == 0)
                        {
                            if (peakarenaController.battle_fleet_null == false)
                            {
                                battlestate = BattleState.Self_Enemy_1_0;
                                peakarenaController.battleNums += 1;
                                peakarenaController.secondBattle = 2;
                                StartBattle();
                            }
                            else
                            {
                                IsWin = true;
                                peakarenaController.ApplyEndChallenge(IsWin);
                            }
                        }
                    }
                    else if (peakarenaController.battleNums == 2)
                    {
                        // Round two after losing round one: losing again ends the challenge as a
                        // loss (0_2), and winning leads to a deciding third round (1_1).
                        if (peakarenaController.secondBattle == 1)
                        {
                            if (arliveselfshipnum == 0 && arliveenemyshipnum != 0)
                            {
                                battlestate = BattleState.Self_Enemy_0_2;
                                IsWin = false;
                                peakarenaController.ApplyEndChallenge(IsWin);
                            }
                            else if (arliveselfshipnum != 0 && arliveenemyshipnum == 0)
                            {
                                battlestate = BattleState.Self_Enemy_1_1;
                                peakarenaController.battleNums += 1;
                                StartBattle();
                            }
                        }
                        else if (peakarenaController.secondBattle == 2)
                        {
                            // Round two after winning round one: losing leads to a third round
                            // (Enemy_Self_1_1), and winning ends the challenge as a 2_0 win.
                            if (arliveselfshipnum == 0 && arliveenemyshipnum != 0)
                            {
                                battlestate = BattleState.Enemy_Self_1_1;
                                peakarenaController.battleNums += 1;
                                StartBattle();
                            }
                            else if (arliveselfshipnum != 0 && arliveenemyshipnum == 0)
                            {
                                battlestate = BattleState.Self_Enemy_2_0;
                                IsWin = true;
                                peakarenaController.ApplyEndChallenge(IsWin);
                            }
                        }
                    }
                    else if (peakarenaController.battleNums == 3)
                    {
                        // Round three decides the challenge. A wiped-out player loses first;
                        // otherwise a wiped-out enemy means a win.
                        if (arliveselfshipnum == 0)
                        {
                            IsWin = false;
                            peakarenaController.ApplyEndChallenge(IsWin);
                        }
                        else if (arliveenemyshipnum == 0)
                        {
                            IsWin = true;
                            peakarenaController.ApplyEndChallenge(IsWin);
                        }
                    }
                }
                break;
            // Scores stars like GUANKA but without the at-least-one-alive test, so an empty fleet
            // scores 3. For example, 3 ships with 1 alive is 2 losses and 1 star.
            case BattleMode.ClimbingTower:
                byte ts = 0;
                int shipNum = selfFightCorps.GetShipList().Count;
                int ses = selfFightCorps.GetAliveWarshipList().Count;
                if (shipNum - ses == 0)
                    ts = 3;
                else if ((shipNum - ses == 1))
                    ts = 2;
                else
                    ts = 1;
                climbingController.ApplyEndFight(IsWin, ts, isJumpFight);
                isJumpFight = false;
                break;
            case BattleMode.MilitaryRank:
                militaryRankController.ApplyEndFight(IsWin, isJumpFight);
                isJumpFight = false;
                break;
            case BattleMode.PormeteMilitaryRank:
                militaryRankController.ApplyEndPromoteFight(IsWin);
                break;
            #region CorpsInstance
            case BattleMode.ShipFactory:
                shipFactoryController.ApplyEndFactoryFight(IsWin);
                break;
            #endregion
            case BattleMode.WorldBoss:
                WorldBossAction.GetInstance().EndBattleForBoss(DamageValue);
                break;
            // Each ship's remaining hp is stored as a fraction of hpVolume on a 0 to 10000 scale,
            // looked up by ship id. For example, 2500 hp of 10000 gives 2500. InitBattle divides
            // by 10000 to restore it.
            case BattleMode.ChampionGame:

                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    championGameController.myChampionGameTeam.GetShip(ship.id).hp = (int)((ship.GetMyFightProperty().hp / ship.GetFightProperty().hpVolume) * 10000); 
                }
                championGameController.FightEnd(IsWin);
                break;
            case BattleMode.ResourceGuanka:
                ResourceGuankaController resourceGuanka = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController;
                if (IsWin)
                {
                    // The current resource stage's type and id are sent with either the success or
                    // the failure request.
                    ResourceGuankaAction.GetInstance().ApplyBattleSucess(resourceGuanka.CurInfo.type, resourceGuanka.CurInfo.id);
                }
                else
                {
                    ResourceGuankaAction.GetInstance().ApplyBattleFaild(resourceGuanka.CurInfo.type, resourceGuanka.CurInfo.id);
                }
                break;
            case BattleMode.GuildGuanka:
                {
                    // Enemy hp is copied back by index. This lines up because InitBattle filled
                    // the enemy corps from EnemyShipList in the same order without skipping any
                    // entry.
                    List<AbsWarship> warships = enemyFightCorps.GetShipList();
                    for (int i = 0; i < warships.Count; i++)
                    {
                        guildGuankaController.EnemyShipList[i].RestHp = (int)warships[i].GetMyFightProperty().hp;
                    }
                    GuildGuankaAction.GetInstance().ApplyEndBattle((short)guildGuankaController.curGuankaData.id, guildGuankaController.EnemyShipList);
                }
                break;
            case BattleMode.GuildWar:
                // Both guild-war teams store each ship's hp on the same 0 to 10000 scale used for
                // ChampionGame, and InitBattle reads these values back by posInTeam.
                foreach (AbsWarship ship in selfFightCorps.GetShipList())
                {
                    guildWarManager.myGuildWarTeam.GetShip(ship.id).hp = (int)((ship.GetMyFightProperty().hp / ship.GetFightProperty().hpVolume) * 10000);
                }
                foreach (AbsWarship ship in enemyFightCorps.GetShipList())
                {
                    guildWarManager.enemyGuildWarTeam.GetShip(ship.id).hp = (int)((ship.GetMyFightProperty().hp / ship.GetFightProperty().hpVolume) * 10000);
                }
                guildWarManager.FightEnd(IsWin);
                break;
            case BattleMode.CrossServerWar:

                // Adds up the raw hp left on each side, skipping null entries. Giving up forces
                // the player's total to 0 and raises an enemy total of 0 to 1, so the report can
                // never be a 0 to 0 draw. Both totals are truncated to int when sent.
                foreach (AbsWarship air in selfFightCorps.GetShipList())
                {
                    if (air != null)
                        selfcurhp += air.GetMyFightProperty().hp;
                }
                foreach (AbsWarship eair in enemyFightCorps.GetShipList())
                {
                    if (eair != null)
                        enemycurhp += eair.GetMyFightProperty().hp;
                }
                if (isGiveUp == true)
                {
                    selfcurhp = 0;
                    if (enemycurhp == 0)
                    {
                        enemycurhp++;
                    }
                    isGiveUp = false;
                }
                crossServerWarController.ApplyEndFight((int)selfcurhp, (int)enemycurhp);
                break;

            case BattleMode.CrossNationUnionWar_Attack:
                // Besides the raw hp totals, every enemy slot is recorded with its hp ratio on the
                // 0 to 10000 scale. A null slot is recorded with ratio 0.
                foreach (AbsWarship air in selfFightCorps.GetShipList())
                {
                    if (air != null)
                        selfcurhp += air.GetMyFightProperty().hp;
                }
                foreach (AbsWarship eair in enemyFightCorps.GetShipList())
                {
                    int eairhp = 0;
                    if (eair != null)
                    {
                        enemycurhp += eair.GetMyFightProperty().hp;
                        eairhp = (int)((eair.GetMyFightProperty().hp / eair.GetFightProperty().hpVolume) * 10000);
                    }
                    tempf.Add(eair);
                    tempeninfo.Add(eairhp);
                }
                if (isGiveUp == true)
                {
                    selfcurhp = 0;
                    if (enemycurhp == 0)
                    {
                        enemycurhp++;
                    }
                    isGiveUp = false;
                }
                // When both totals end at 0, the side that IsWin says won gets 1 hp, so the server
                // still receives a decided result.
                if (selfcurhp == enemycurhp && selfcurhp == 0)
                {
                    if (IsWin == true)
                    {
                        selfcurhp += 1;
                    }
                    else
                    {
                        enemycurhp += 1;
                    }
                }
                CrossNationUnionWarAction.GetInstance().ApplyAttackUnionPlayerResult(crossNationUnionWarController.selectUnionPlayer.playerId, (int)selfcurhp, (int)enemycurhp, tempf, tempeninfo);

                break;

            case BattleMode.CrossNationUnionWar_Capture:
                
                // Same hp totals, give-up rule and tie break as the attack case, but reported with
                // the selected island's union id and island id.
                foreach (AbsWarship air in selfFightCorps.GetShipList())
                {
                    if (air != null)
                        selfcurhp += air.GetMyFightProperty().hp;
                }
                foreach (AbsWarship eair in enemyFightCorps.GetShipList())
                {
                    int eairhp = 0;
                    if (eair != null)
                    {
                        enemycurhp += eair.GetMyFightProperty().hp;
                        eairhp = (int)((eair.GetMyFightProperty().hp / eair.GetFightProperty().hpVolume) * 10000);
                    }
                    tempf.Add(eair);
                    tempeninfo.Add(eairhp);

                }
                if (isGiveUp == true)
                {
                    selfcurhp = 0;
                    if (enemycurhp == 0)
                    {
                        enemycurhp++;
                    }
                    isGiveUp = false;
                }
                if (selfcurhp == enemycurhp && selfcurhp == 0)
                {
                    if (IsWin == true)
                    {
                        selfcurhp += 1;
                    }
                    else
                    {
                        enemycurhp += 1;
                    }
                }
                string selectUnionId = crossNationUnionWarController.selectIsland.unionId;
                byte selectIslandId = crossNationUnionWarController.selectIsland.islandId;

                CrossNationUnionWarAction.GetInstance().ApplyCaptureFightResult(selectUnionId, selectIslandId, (int)selfcurhp, (int)enemycurhp, tempf, tempeninfo);
                
                break;

            case BattleMode.CrossNationUnionWar_Plunder:
                // Same hp totals, give-up rule and tie break as the attack case, reported against
                // the selected union player's id.
                foreach (AbsWarship air in selfFightCorps.GetShipList())
                {
                    if (air != null)
                        selfcurhp += air.GetMyFightProperty().hp;
                }
                foreach (AbsWarship eair in enemyFightCorps.GetShipList())
                {
                    int eairhp = 0;
                    if (eair != null)
                    {
                        enemycurhp += eair.GetMyFightProperty().hp;
                        eairhp = (int)((eair.GetMyFightProperty().hp / eair.GetFightProperty().hpVolume) * 10000);
                    }
                    tempf.Add(eair);
                    tempeninfo.Add(eairhp);

                }
                if (isGiveUp == true)
                {
                    selfcurhp = 0;
                    if (enemycurhp == 0)
                    {
                        enemycurhp++;
                    }
                    isGiveUp = false;
                }
                if (selfcurhp == enemycurhp && selfcurhp == 0)
                {
                    if (IsWin == true)
                    {
                        selfcurhp += 1;
                    }
                    else
                    {
                        enemycurhp += 1;
                    }
                }
                CrossNationUnionWarAction.GetInstance().ApplyPlunderUnionPlayerResult(crossNationUnionWarController.selectUnionPlayer.playerId, (int)selfcurhp, (int)enemycurhp, tempf,tempeninfo);

                break;
			case BattleMode.AwakenChallenge:
			{
				// The position-to-hp table is emptied and PayForReborn cleared before anything
				// else, so an earlier reborn's data cannot leak into this result.
				var posTabel = warShipAwakenChallengeController.GetPositionToHPTabel();
				posTabel.Clear();
				warShipAwakenChallengeController.PayForReborn = false;
				warShipAwakenChallengeController.FightResultWin = this.IsWin;
				if (IsWin)
				{
					warShipAwakenChallengeController.ApplyAwakenChallengeFightResult();
				}
				else if(isGiveUp)
				{
					warShipAwakenChallengeController.OnShowAwakenChallengeFightResult();
				}
				else
				{
					// On a plain loss, each enemy's hp ratio is stored under its posInTeam on the
					// 0 to 10000 scale. A living ship is stored as at least 1, so 0.5 hp of 20000
					// (0.25, truncated to 0) is still kept. Dictionary.Add throws on a repeated
					// key, so posInTeam values must be distinct, as InitBattle assigns them.
					foreach (AbsWarship ship in enemyFightCorps.GetShipList())
					{
						int rate = 0;
						float hp = ship.GetMyFightProperty().hp;
						if(hp <= 0)
							rate = 0;
						else
							rate = Mathf.Max(1,(int)((hp/ship.GetFightProperty().hpVolume) * 10000)); 
						posTabel.Add(ship.posInTeam,rate);
					}
					// Stops the clock and enters the reborn state. ContinueBattle keeps the timer
					// stopped while it lasts, and a paid reborn rebuilds the enemy from the table
					// in InitBattle.
					remainingTime.Stop = true;
					warShipAwakenChallengeController.BattleInRebornState = true;
					TipManager.GetInstance().ShowAwakenChallengeRebornTip();
				}
			}
                break;
        }
        // Runs for every mode. Balance(9) and ReSetHp are applied to all ships on both sides, the
        // spell buffs are refreshed from the player's whole fleet and in-team ships, and ReSetHp
        // runs again after that refresh.
        foreach (AbsWarship warShip in selfFightCorps.GetShipList())
        {
            warShip.Balance(9);
        }

        foreach (AbsWarship warShip in enemyFightCorps.GetShipList())
        {
            warShip.Balance(9);
        }

        foreach (AbsWarship warship in selfFightCorps.GetShipList())
        {
            warship.ReSetHp();
        }
        foreach (AbsWarship warship in enemyFightCorps.GetShipList())
        {
            warship.ReSetHp();
        }
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());
        foreach (AbsWarship warship in selfFightCorps.GetShipList())
        {
            warship.ReSetHp();
        }
        foreach (AbsWarship warship in enemyFightCorps.GetShipList())
        {
            warship.ReSetHp();
        }
        // Must run before the corps are cleared, because it walks their ship lists. The mode
        // results above have already read the hp values they needed.
        ClearShipDamage();
        BulletController.Instance.Clear();
        EffectController.instance.Clear();
		selfFightCorps.Clear();
		enemyFightCorps.Clear();
        // The battle music fades over 3 seconds while the win or lose jingle picked by IsWin
        // plays.
        MusicManager.instance.StopMusic(3f);
        if (IsWin)
        {
            MusicManager.instance.Play(AudioConfig.gameWin, null);
        }
        else
        {
            MusicManager.instance.Play(AudioConfig.gameLose, null);
        }
        
        isNeedDestoryExitTip = true;

    }


    /// <summary>
    /// Runs ChangeSceneE on GameManager's coroutine host to leave the battle for the island scene.
    /// </summary>
    public void ChangeScene()
    {
        GameManager.GetInstance().StartCoroutine(ChangeSceneE());
    }

    public IEnumerator ChangeSceneE()
    {
        // The collider on toSceneSprite is disabled while the scenes change, and panels are
        // cleared both before and after the intermediate Loading scene.
        isNeedDestoryExitTip = false;
        ToScene.GetInstance().ReadyShowScene();
        ToScene.GetInstance().toSceneSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        LoadingControl.GetInstance().StartLoading(1, false, 1f);

        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));

        yield return Application.LoadLevelAsync("Loading");

        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));

        yield return new WaitForSeconds(0.1f);
        yield return Application.LoadLevelAsync("IsLand");
        // BuildingCamera may be missing after the load, so it is initialised only when an instance
        // exists.
        if (BuildingCamera.instance != null)
        {
            BuildingCamera.instance.Init();
        }
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.ShipHouse, false));

        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.PlayerPanel, false));
        ToScene.GetInstance().ShowToScene(true);
        LoadingControl.GetInstance().EndLoading(1);
        // Each mode reopens its own panel and, where needed, asks its controller to refresh data
        // first. Modes not listed fall back to PlayerPanel.
        if (battleMode == BattleMode.GUANKA)
        {
            // Without a pending newSceneInfo the world map is not shown again, and the Guanka map
            // panel opens either way.
            if (guankaController.newSceneInfo == null)
            {
                guankaController.NeedShowWorldMap = false;
            }
            PanelManager.GetInstance().ShowPanel(Config.GuankaMapPanel, false, false);
        }
        else if (battleMode == BattleMode.ClimbingTower)
        {
            // Climbing data for both sides is requested again, and reaching the tower top opens
            // the camp-check panel instead of the home panel.
            climbingController.ApplyClimbingEnemy();
            climbingController.ApplySelfClimbingShip();
            if (climbingController.fightResult.isTowerTop)
            {
                PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel, false, false);
            }
            else
            {
                PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel, false, false);
            }
        }
        else if (battleMode == BattleMode.ArenaFight)
        {
            arenaController.ApplySeachPlayer();
            PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, false, false);
        }
        else if (battleMode == BattleMode.MilitaryRank || battleMode == BattleMode.PormeteMilitaryRank)
        {
            militaryRankController.ApplyMilitaryRankData();
            militaryRankController.ApplyMilitaryRankEnemyList();
            PanelManager.GetInstance().ShowPanel(Config.MilitaryRankPanel, false, false);
        }
        else if (battleMode == BattleMode.ShipFactory)
        {
            PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel, false, false);
        }
        else if (battleMode == BattleMode.WorldBoss)
        {
            WorldBossAction.GetInstance().ApplyInfo();
            WorldBossAction.GetInstance().ApplyTopRank();
            PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel, false, false);
        }
        else if (battleMode == BattleMode.ChampionGame)
        {
            PanelManager.GetInstance().ShowPreviousWindow();
        }
        else if (battleMode == BattleMode.ResourceGuanka)
        {
            ResourceGuankaAction.GetInstance().ApplyInfo((byte)(int)resourceGuankaController.CurType);
            PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, false, false);
        }
        else if (battleMode == BattleMode.GuildGuanka)
        {
            GuildGuankaAction.GetInstance().ApplyInfo();
            PanelManager.GetInstance().ShowPanel(Config.GuildGuankaPanel, false, false);
        }
        else if (battleMode == BattleMode.GuildWar)
        {
            PanelManager.GetInstance().ShowPreviousWindow();
        }
        else if (battleMode == BattleMode.CrossServerWar)
        {
            crossServerWarController.ApplyRefreshEnemy();
            crossServerWarController.ApplyCrossServerChatData();
            PanelManager.GetInstance().ShowPreviousWindow();
        }
        else if (battleMode == BattleMode.CrossNationUnionWar_Attack || battleMode == BattleMode.CrossNationUnionWar_Capture || battleMode == BattleMode.CrossNationUnionWar_Plunder)
        {
            // If the static war-ended flag is set the war is closed. Otherwise the selected
            // union's island detail is requested and shown.
            if (CrossNationUnionWarController.isWarEnd)
            {
                CrossNationUnionWarController.EndWar();
            }
            else
            {

                CrossNationUnionWarAction.GetInstance().ApplyCheckUnionDetail(crossNationUnionWarController.selectUnionIslands.unionId);
                PanelManager.GetInstance().ShowPanel(Config.CrossNationIslandDetailPanel, false, false);
            }
        }
        else if (battleMode == BattleMode.PeakArena)
        {
            peakarenaController.ApplySeachPlayer();
            peakarenaController.ApplySelfFleet();
            PanelManager.GetInstance().ShowPanel(Config.PeakArenaPanel, false, false);
        }
        else if (battleMode == BattleMode.AwakenChallenge)
        {
			 PanelManager.GetInstance().ShowPanel(Config.AwakenChallengePanel, false, false);
        }
        else
        {
            PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);
        }
        // Reset only after the mode chain above has read it, and all ships' fight properties are
        // then restored from the warship controller.
        battleMode = BattleMode.GUANKA;
        warshipController.ResetAllShipFightProperty();

        GuideController guide = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
    }

    /// <summary>
    /// Leaves the battle through the same scene sequence as ChangeSceneE, but without the
    /// BuildingCamera setup or the mode panel. It opens the EndPanel the caller chose instead.
    /// battleMode is reset before that panel opens.
    /// </summary>
    public IEnumerator ChangeSceneS(EndPanel panel)
    {
        ToScene.GetInstance().ReadyShowScene();
        ToScene.GetInstance().toSceneSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        LoadingControl.GetInstance().StartLoading(1, false, 1f);
        // Both handlers are fetched before the first yield and used after the scene load, when the
        // switch opens their views.
        ShipHouseController shipHouseController = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        SchoolHandler schoolHandler = (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School); 
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));

        yield return Application.LoadLevelAsync("Loading");

        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad(true));

        yield return new WaitForSeconds(0.1f);
        yield return Application.LoadLevelAsync("IsLand");
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.ShipHouse, false));
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.PlayerPanel, false));
        ToScene.GetInstance().ShowToScene(true);
        LoadingControl.GetInstance().EndLoading(1);
        battleMode = BattleMode.GUANKA;
        warshipController.ResetAllShipFightProperty();

        switch (panel)
        {
            case EndPanel.ShipHouseDetail:
                yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false));
                // The captain skill choice is set on the ship house before the captain detail view
                // is shown. The CaptainSkill case below does the same.
                shipHouseController.curCaptain = shipHouseController.CheckCaptainSkill();
                ShipHousePanel.instance.ShowCaptainDetailed();
                break;
            case EndPanel.ShipHouseRift:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowShipRefit());
                break;
            case EndPanel.BluePrints:
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipHouse, false));
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShipBluePrints, true));
                break;
            case EndPanel.CaptainSchool:
                // Three school requests are sent before the school panel opens.
                schoolController.ApplyRecruitCost ();
                schoolController.ApplyLeightenPosition ();
                schoolController.ApplyEmployedSailors ();
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false));
                break;
            case EndPanel.CaptainSkill:
                shipHouseController.curCaptain = shipHouseController.CheckCaptainSkill();
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowCaptianDetail(null, null));
                break;
            case EndPanel.ShipHouseTeam:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowShipTeam());
                break;

            case EndPanel.SailorLvUp:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowSailorLvUp());
                break;
            case EndPanel.Institute:
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.InstitutePanel, false));
                break;
            case EndPanel.ShipHouse:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowShipHouse());
                break;
            case EndPanel.SailorDetail:
                yield return GameManager.GetInstance().StartCoroutine(shipHouseController.ShowSailorDetail());
                break;
            case EndPanel.CaptainDetail:
                yield return GameManager.GetInstance().StartCoroutine(schoolHandler.ShowForOneCaptainDetail());
                break;
        }
    }

    public void InitBattle()
    {
        // Shell state and per-battle flags are reset first. StartBattleE then waits on
        // getShellOver, which this sets to false.
        advancedShellController.playerCanUse = false;
        advancedShellController.enemyCanUse = false;
        advancedShellController.myFireCount = 0;
        advancedShellController.enemyFireCount = 0;
        advancedShellController.getShellOver = false;
        isNeedDestoryExitTip = false;
        isCanFire = false;
        isGiveUp = false;

        #region 加载船数据
		selfFightCorps.Clear();
		enemyFightCorps.Clear();

        WarshipController wsc = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        ShipHouseController shipHouseController = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        selfFightCorps.fightCorpsId = (int)GameManager.GetInstance().GetPlayer().id;
        selfFightCorps.ResetFightCaptain();
        int index = 0;
        // posInTeam is the team slot index, and empty slots still advance it. For example, slots
        // [A, null, B] give A position 0 and B position 2.
        foreach (ShipTeamPos pos in shipHouseController.WarShipTeam.TeamList)
        {
            if (pos.ship != null)
            {
                AbsWarship s = pos.ship;
                s.posInTeam = index;
                selfFightCorps.AddShip(s);
            }
            index++;
        }
        GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
        // In test mode only the enemy corps id is set, so no enemy ships are added by this method.
        if (GameManager.GetInstance().IsTest)
        {
            enemyFightCorps.fightCorpsId = 1;
        }
        else
        {
            if (battleMode != BattleMode.FightDemo)
            {
                // The shell data request goes out for every mode except FightDemo. Its arrival
                // ends the wait loop in StartBattleE.
                AdvancedShellAction.GetInstance().ApplyFightShellInfo((int)battleMode, advancedShellController.enemyID);
            }
            Debug.LogError("battleMode " + (int)battleMode);
            // epvsIds and enemyOfficerList are filled only by modes whose enemies are built from
            // ship ids in the fallback below. The other modes add existing AbsWarship objects
            // directly.
            List<int> epvsIds = new List<int>();
            List<Officer> enemyOfficerList = new List<Officer>();
            switch (battleMode)
            {
                case BattleMode.GUANKA:
                    enemyFightCorps.fightCorpsId = guankaController.CurrentMapInfo.id;
                    enemyOfficerList = guankaController.GetCaptainForGuanka(guankaController.CurrentMapInfo.id);
                    epvsIds = GuankaPool.GetInstance().GetEnemyShip(guankaController.CurrentMapInfo.id);
                    // GUANKA takes sky and water from its stage config, while most other modes
                    // pick them through RandomWaterAndSky.
                    SkyBoxName = GuankaPool.GetInstance().GetGuankaInfo(guankaController.CurrentMapInfo.id).skyBox;
                    WaterName = GuankaPool.GetInstance().GetGuankaInfo(guankaController.CurrentMapInfo.id).waterName;
                    break;
                case BattleMode.FightDemo:
                    GuideController guide = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
                    SkyBoxName = "sky_01";
                    WaterName = "water_01";
                    // Enemy ids and captains are paired by index, so captain_list must be at least
                    // as long as EnemyShipIDs.
                    for (int i = 0; i < FightDemoManger.GetInstance().EnemyShipIDs.Length; i++)
                    {
                        epvsIds.Add(FightDemoManger.GetInstance().EnemyShipIDs[i]);
                        enemyOfficerList.Add(FightDemoManger.GetInstance().captain_list[i]);
                    }
                    break;
                case BattleMode.ArenaFight:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempArenalist = arenaController.GetEnemyWarshipList();
                // As with the player's team, null enemy slots still advance the position counter.
                int arenaplayerindx = 0;
                    foreach (AbsWarship ship in tempArenalist)
                    {
                        if (ship !=null)
                        {
                            ship.posInTeam = arenaplayerindx;
                            enemyFightCorps.AddShip(ship);
                        }
                        arenaplayerindx++;
                    }
                    break;
                case BattleMode.PeakArena:
                    RandomWaterAndSky();
                    PeakArenaBattle();
                    break;
                // Climbing replaces the player's team-based corps with its own battle ship list.
                // Both sides take positions 0, 1, 2 and so on in list order.
                case BattleMode.ClimbingTower:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempClimbingenemyShipList = climbingController.GetEnemyClimbingShipList();
                    for (int i = 0; i < tempClimbingenemyShipList.Count; i++)
                    {
                        tempClimbingenemyShipList[i].posInTeam = i;
                        tempClimbingenemyShipList[i].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(tempClimbingenemyShipList[i]);
                    }

                    selfFightCorps.Clear();
                    List<AbsWarship> tempClimbingBattleShipList = climbingController.GetBattleShipList();
                    for (int i = 0; i < tempClimbingBattleShipList.Count; i++)
                    {
                        tempClimbingBattleShipList[i].posInTeam = i;
                        selfFightCorps.AddShip(tempClimbingBattleShipList[i]);

                    }
                    WarshipController.RefreshSpellBuff(selfFightCorps.GetShipList(), selfFightCorps.GetShipList());
                    break;
                case BattleMode.MilitaryRank:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempmilitaryenemyShipList = militaryRankController.GetEnemyShipList();
                    for (int i = 0; i < tempmilitaryenemyShipList.Count; i++)
                    {
                        tempmilitaryenemyShipList[i].posInTeam = i;
                        enemyFightCorps.AddShip(tempmilitaryenemyShipList[i]);
                    }
                    break;
                case BattleMode.PormeteMilitaryRank:
                    
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempprometenemyShipList = militaryRankController.GetPrometeEnemyShipList();
                    for (int i = 0; i < tempprometenemyShipList.Count; i++)
                    {
                        tempprometenemyShipList[i].posInTeam = i;
                        enemyFightCorps.AddShip(tempprometenemyShipList[i]);
                    }
                    break;
                case BattleMode.ShipFactory:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempshipFacenemyShipList = shipFactoryController.GetEnemyShipList();
                    for (int i = 0; i < tempshipFacenemyShipList.Count; i++)
                    {
                        tempshipFacenemyShipList[i].posInTeam = i;
                        tempshipFacenemyShipList[i].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(tempshipFacenemyShipList[i]);
                    }
                    break;
			case BattleMode.WorldBoss:
				{
					// WorldBoss also replaces the player's corps, skipping null slots. Every boss
					// ship is placed at position 2.
					RandomWaterAndSky();
					enemyFightCorps.Clear();
					selfFightCorps.Clear();
					List<AbsWarship> tempBossTeamList = worldBossController.ShipOnTeamList;
					for (int i = 0; i < tempBossTeamList.Count; i++)
					{
						if(tempBossTeamList[i] != null)
						{
							tempBossTeamList[i].posInTeam = i;
							selfFightCorps.AddShip(tempBossTeamList[i]);
						}
					}
					WarshipController.RefreshSpellBuff(selfFightCorps.GetShipList(), selfFightCorps.GetShipList());
					List<AbsWarship> tempBossList = worldBossController.GetEnemyList();
                        for (int i = 0; i < tempBossList.Count; i++)
                        {
                            tempBossList[i].posInTeam = 2;
                            enemyFightCorps.AddShip(tempBossList[i]);
                        }
				}
                    break;
                case BattleMode.ChampionGame:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempChampionGameEnemyShipList = championGameController.enemyChampionGameTeam.fightShipList;
                    // A ship whose stored hp is 0 or less is skipped. It still gets posInTeam i,
                    // so the hp restore below can index shipList by posInTeam.
                    for (int i = 0; i < tempChampionGameEnemyShipList.Count; i++)
                    {
                        tempChampionGameEnemyShipList[i].posInTeam = i;
                        tempChampionGameEnemyShipList[i].isEnemyClimbingShip = true;
                        if (championGameController.enemyChampionGameTeam.shipList[i].hp > 0)
                        {
                            enemyFightCorps.AddShip(tempChampionGameEnemyShipList[i]);
                        }
                    }
                    selfFightCorps.Clear();
                    List<AbsWarship> tempChampionGameBattleShipList = championGameController.myChampionGameTeam.fightShipList;
                    for (int i = 0; i < tempChampionGameBattleShipList.Count; i++)
                    {
                        tempChampionGameBattleShipList[i].posInTeam = i;
                        if (championGameController.myChampionGameTeam.shipList[i].hp > 0)
                        {
                            selfFightCorps.AddShip(tempChampionGameBattleShipList[i]);
                        }
                    }
                    WarshipController.RefreshSpellBuff(selfFightCorps.GetShipList(), selfFightCorps.GetShipList());
                    break;
                case BattleMode.ResourceGuanka:
                    // ResourceGuanka enemies come from pool ship ids and officers and are built in
                    // the fallback below with a fixed sky and water.
                    epvsIds = ResourceGuankaPool.GetShipIds(resourceGuankaController.CurInfo.id);
                    enemyOfficerList = resourceGuankaController.GetOfficerList(resourceGuankaController.CurInfo.id);
                    SkyBoxName = "sky_01";
                    WaterName = "water_01";
                    break;
                case BattleMode.GuildGuanka:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    enemyOfficerList = guildGuankaController.GetCaptainList(guildGuankaController.curGuankaData.id);
                    for (int i = 0; i < guildGuankaController.EnemyShipList.Count; i++)
                    {
                        AbsWarship ship = guildGuankaController.EnemyShipList[i].ship;
                        ship.posInTeam = i;
                        // Sets hp to curGuankaData.hp percent of hpVolume, so 40 gives 40%. The
                        // common ReSetHp pass and the GuildGuanka hp branch below later overwrite
                        // this.
                        ship.SetHp(ship.GetFightProperty().hpVolume * (guildGuankaController.curGuankaData.hp / 100.0f));
                        enemyFightCorps.AddShip(guildGuankaController.EnemyShipList[i].ship);
                        // Captains are given by index only while enemyOfficerList has an entry for
                        // that slot.
                        if (i < enemyOfficerList.Count)
                        {
                            ship.SetCaptain(enemyOfficerList[i]);
                        }
                        ship.IsEnemy = true;
                    }
                    WarshipController.RefreshSpellBuff(selfFightCorps.GetShipList(), selfFightCorps.GetShipList());
                    break;
                case BattleMode.GuildWar:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempGuildWarEnemyShipList = guildWarManager.enemyGuildWarTeam.fightShipList;
                    for (int i = 0; i < tempGuildWarEnemyShipList.Count; i++)
                    {
                        tempGuildWarEnemyShipList[i].posInTeam = i;
                        tempGuildWarEnemyShipList[i].isEnemyClimbingShip = true;
                        if (guildWarManager.enemyGuildWarTeam.shipList[i].hp > 0)
                        {
                            enemyFightCorps.AddShip(tempGuildWarEnemyShipList[i]);
                        }
                    }
                    selfFightCorps.Clear();
                    List<AbsWarship> tempGuildWarBattleShipList = guildWarManager.myGuildWarTeam.fightShipList;
                    for (int i = 0; i < tempGuildWarBattleShipList.Count; i++)
                    {
                        tempGuildWarBattleShipList[i].posInTeam = i;
                        if (guildWarManager.myGuildWarTeam.shipList[i].hp > 0)
                        {
                            selfFightCorps.AddShip(tempGuildWarBattleShipList[i]);
                        }
                    }
                    WarshipController.RefreshSpellBuff(selfFightCorps.GetShipList(), selfFightCorps.GetShipList());
                    break;
                case BattleMode.CrossServerWar:
                    RandomWaterAndSky();
                    enemyFightCorps.Clear();
                    List<AbsWarship> tempCrossServerWarshiplist = crossServerWarController.selectEnemy.GetShipList();

                    for (int m = 0; m < tempCrossServerWarshiplist.Count; m++)
                    {
                        tempCrossServerWarshiplist[m].posInTeam = m;
                        enemyFightCorps.AddShip(tempCrossServerWarshiplist[m]);
                    }
                    break;
                case BattleMode.CrossNationUnionWar_Capture:
                case BattleMode.CrossNationUnionWar_Attack:
                case BattleMode.CrossNationUnionWar_Plunder:
                    RandomWaterAndSky();
                    List<AbsWarship> trueAbsWarships = crossNationUnionWarController.GetEnemyShipList();
                    List<int> remainHp = crossNationUnionWarController.GetEnemyShipHpPercentList();
                    List<int> tempHp = new List<int>();
                    // For a capture against a real player every ship is added. Otherwise a ship is
                    // added only if its index has remaining hp above 0, and its percent is copied
                    // alongside. For example, remainHp [0, 5000, 3000] adds ships 1 and 2 with
                    // tempHp [5000, 3000].
                    for (int i = 0; i < trueAbsWarships.Count; i++)
                    {
                        trueAbsWarships[i].posInTeam = i;
                        if ((battleMode == BattleMode.CrossNationUnionWar_Capture) && !crossNationUnionWarController.selectUnionPlayer.isNPC)
                        {
                            enemyFightCorps.AddShip(trueAbsWarships[i]);
                        }
                        else if (i < remainHp.Count && remainHp[i] > 0)
                        {
                            enemyFightCorps.AddShip(trueAbsWarships[i]);
                            tempHp.Add(remainHp[i]);
                        }
                    }
                    // The filtered percents replace the stored list, so entry i again matches
                    // enemy corps ship i when hp is restored below.
                    crossNationUnionWarController.GetEnemyShipHpPercentList().Clear();
                    crossNationUnionWarController.SetEnemyShipHpPercentList(tempHp);
                    // If no enemy survived the filter, the first ship is added with percent 1.
                    // That is later restored as 1/10000 of its hpVolume.
                    if (enemyFightCorps.GetShipList().Count == 0)
                    {
                        enemyFightCorps.GetShipList().Add(trueAbsWarships[0]);
                        crossNationUnionWarController.GetEnemyShipHpPercentList().Add(1);
                    }
                    break;
				case BattleMode.AwakenChallenge:
				{
					RandomWaterAndSky();
					enemyFightCorps.Clear();
					var trueShips = warShipAwakenChallengeController.GetCurrentFightEnemyShipList();
					// After a paid reborn, only the positions whose recorded hp ratio is above 0
					// come back. Otherwise the whole current enemy list fights.
					if(warShipAwakenChallengeController.PayForReborn)
					{
						var tabel = warShipAwakenChallengeController.GetPositionToHPTabel();
						for (int i = 0; i < trueShips.Count; i++)
						{
							trueShips[i].posInTeam = i;
							if(tabel.ContainsKey(i) && tabel[i] > 0)
								enemyFightCorps.AddShip(trueShips[i]);
						}
					}
					else
					{
						for (int i = 0; i < trueShips.Count; i++)
						{
							trueShips[i].posInTeam = i;
							enemyFightCorps.AddShip(trueShips[i]);
						}
					}
                    break;
				}
            }

            // Fallback for modes that filled only epvsIds. A ship is built per id with its default
            // units, placed at the stage's configured position for GUANKA or at index i otherwise,
            // and given a captain where one exists.
            if (enemyFightCorps.GetShipList().Count == 0)
            {
                for (int i = 0; i < epvsIds.Count; i++)
                {
                    AbsWarship s = wsc.NewWarShip(epvsIds[i], null, null);
                    s.GetUnitCollection().InitDefaultUnit();
                    if (battleMode == BattleMode.GUANKA)
                    {
                        s.posInTeam = GuankaPool.GetInstance().GetEnemyPos(guankaController.CurrentMapInfo.id)[i];
                    }
                    else
                    {
                        s.posInTeam = i;
                    }
                    enemyFightCorps.AddShip(s);
                    
                    if (i < enemyOfficerList.Count)
                    {
                        s.SetCaptain(enemyOfficerList[i]);
                    }
                }
            }
            WarshipController.RefreshSpellBuff(enemyFightCorps.GetShipList(), enemyFightCorps.GetShipList());
        }
        // Runs before the per-ship loop below, so the PvP hit bonus is already set when the ships'
        // hp and attack snapshot are computed.
        InitPvpFightProperty();
        // Every ship starts with 0 rage, fires its enter-scene spells, gets Balance(3) and
        // ReSetHp, and then records its attack as EnterBattleAttack.
        foreach (AbsWarship ship in selfFightCorps.GetShipList())
        {
            ship.rageValue = 0;
            ship.UseSpellByFightPhasic(SpellFightPhasic.EVENT_SHIP_ENTER_FIGHT_SCENE, null);
            ship.Balance(3);
            ship.ReSetHp();
			ship.EnterBattleAttack = ship.GetFightProperty().atk;
		}
        foreach (AbsWarship ship in enemyFightCorps.GetShipList())
        {
            ship.rageValue = 0;
            ship.UseSpellByFightPhasic(SpellFightPhasic.EVENT_SHIP_ENTER_FIGHT_SCENE, null);
            ship.Balance(3);
            ship.ReSetHp();
            // Boss hp is set from a percent, so BossHp 25 leaves each boss ship at a quarter of
            // hpVolume.
            if (battleMode == BattleMode.WorldBoss)
            {
                ship.SetHp(ship.GetFightProperty().hpVolume * (worldBossController.BossHp / 100.0f));
            }
			ship.EnterBattleAttack = ship.GetFightProperty().atk;
        }
        ClearShipDamage();
        // The stored hp values are applied only after ReSetHp above, which would otherwise
        // overwrite them. For example, a stored 6000 with hpVolume 5000 gives 3000 hp.
        if (battleMode == BattleMode.ChampionGame)
        {
            for (int i = 0; i < selfFightCorps.GetShipList().Count; i++)
            {
                AbsWarship ship = selfFightCorps.GetShipList()[i];
                ship.GetMyFightProperty().hp = (championGameController.myChampionGameTeam.shipList[ship.posInTeam].hp * 1.0f / 10000) * ship.GetFightProperty().hpVolume;
            }
            for (int i = 0; i < enemyFightCorps.GetShipList().Count; i++)
            {
                AbsWarship ship = enemyFightCorps.GetShipList()[i];
                ship.GetMyFightProperty().hp = (championGameController.enemyChampionGameTeam.shipList[ship.posInTeam].hp * 1.0f / 10000) * ship.GetFightProperty().hpVolume;
                
            }
        }
        else if (battleMode == BattleMode.GuildWar)
        {
            for (int i = 0; i < selfFightCorps.GetShipList().Count; i++)
            {
                AbsWarship ship = selfFightCorps.GetShipList()[i];
                ship.GetMyFightProperty().hp = (guildWarManager.myGuildWarTeam.shipList[ship.posInTeam].hp * 1.0f / 10000) * ship.GetFightProperty().hpVolume;
            }
            for (int i = 0; i < enemyFightCorps.GetShipList().Count; i++)
            {
                AbsWarship ship = enemyFightCorps.GetShipList()[i];
                ship.GetMyFightProperty().hp = (guildWarManager.enemyGuildWarTeam.shipList[ship.posInTeam].hp * 1.0f / 10000) * ship.GetFightProperty().hpVolume;
            }

        }
        else if (battleMode == BattleMode.GuildGuanka)
        {
            // GuildGuanka enemies take the raw hp saved on EnemyShipList, replacing the percent
            // set earlier.
            for (int i = 0; i < guildGuankaController.EnemyShipList.Count; i++)
            {
                AbsWarship ship = guildGuankaController.EnemyShipList[i].ship;
                ship.posInTeam = i;
                ship.SetHp(guildGuankaController.EnemyShipList[i].hp);
            }
        }
        else if (battleMode == BattleMode.CrossNationUnionWar_Capture)
        {
            // Only NPC capture targets have their hp restored. Real players fight at the hp that
            // ReSetHp gave them.
            if (crossNationUnionWarController.selectUnionPlayer.isNPC)
            {
                List<int> tempEnemyWarshipInfo = crossNationUnionWarController.GetEnemyShipHpPercentList();
                for (int i = 0; i < enemyFightCorps.GetShipList().Count; i++)
                {
                    AbsWarship ship = enemyFightCorps.GetShipList()[i];
                    if (i < tempEnemyWarshipInfo.Count)
                    {
                        ship.GetMyFightProperty().hp = tempEnemyWarshipInfo[i] * 1.0f / 10000 * ship.GetFightProperty().hpVolume;
                    }
                    else
                    {
                        Debug.LogError("ERROR_HP_DATA");
                    }
                }

            }
        }
        else if (battleMode == BattleMode.CrossNationUnionWar_Attack || battleMode == BattleMode.CrossNationUnionWar_Plunder)
        {
            List<int> tempEnemyWarshipInfo = crossNationUnionWarController.GetEnemyShipHpPercentList();
            for (int i = 0; i < enemyFightCorps.GetShipList().Count; i++)
            {
                AbsWarship ship = enemyFightCorps.GetShipList()[i];
                if (i < tempEnemyWarshipInfo.Count)
                {
                    ship.GetMyFightProperty().hp = tempEnemyWarshipInfo[i] * 1.0f / 10000 * ship.GetFightProperty().hpVolume;
                }
                else
                {
                    Debug.LogError("ERROR_HP_DATA");
                }
            }
        }
		else if(battleMode == BattleMode.PeakArena)
		{
			// From round two on, survivors of the last round take back the hp saved by EndBattle,
			// matched by index. Only one side is restored, and the player's survivors come first.
			if(peakarenaController.battleNums > 1)
			{
				if(peakarenaController.selfAliveWarShip.Count > 0)
				{
					for(int t = 0;t<peakarenaController.selfAliveWarShip.Count;t++)
					{
						peakarenaController.selfAliveWarShip[t].SetHp(peakarenaController.restselfhp[t]);
					}
				}
				else if(peakarenaController.enemyAliveWarShip.Count > 0)
				{
					for(int t = 0;t<peakarenaController.enemyAliveWarShip.Count;t++)
					{
						peakarenaController.enemyAliveWarShip[t].SetHp(peakarenaController.restenemyhp[t]);
					}
				}
			}
		}
		else if(battleMode == BattleMode.AwakenChallenge && warShipAwakenChallengeController.PayForReborn)
		{
			var ships = enemyFightCorps.GetShipList ();
			var tabel = warShipAwakenChallengeController.GetPositionToHPTabel ();
			for (int i = 0; i < ships.Count; i++) {
				int pos = ships[i].posInTeam;
				if(tabel.ContainsKey(pos) && tabel[pos] > 0)
				{
					ships[i].SetHp(tabel[pos]/10000.0f * ships[i].GetFightProperty().hpVolume);
				}
			}
		}


        PropController propController = (PropController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Prop);
        List<AbsPropDelay> props = propController.GetPropList();
        // Each prop that has spell info creates a level 1 spell and casts it with the first of the
        // player's ships as caster. selfFightCorps must therefore not be empty whenever such a
        // prop exists.
        foreach (AbsPropDelay prop in props)
        {
            if (prop.GetSpellInfo() != null)
            {
                SpellForPlayer spell = SpellFactory.CreatSpell(prop.GetSpellInfo().id);
                spell.level = 1;
                spell.id = prop.GetSpellInfo().id;
                spell.isOpen = 1;
                spell.UseSpell(selfFightCorps.GetShipList()[0], selfFightCorps.GetShipList(), selfFightCorps.GetEnemyFightCorps().GetShipList());
            }
        }
        #endregion
    }

    /// <summary>
    /// Fills the corps for the current PeakArena round from the two fleets of each side and the
    /// survivors EndBattle saved. Every ship, own or enemy, is marked isEnemyClimbingShip.
    /// </summary>
    public void PeakArenaBattle()
    {
        List<AbsWarship> tempenemylist = peakarenaController.GetEnemyWarshipListCorps();
        List<AbsWarship> tempenemylist2 = peakarenaController.GetEnemyWarshipListCorps2();
        List<AbsWarship> tempselflist = peakarenaController.GetSelfWarshipListCorps1();
        List<AbsWarship> tempselflist2 = peakarenaController.GetSelfWarshipListCorps2();
        if (peakarenaController.battleNums == 1)
        {
            
            enemyFightCorps.Clear();
            selfFightCorps.Clear();
            // Round one uses fleet 1 of each side, or fleet 2 when fleet 1 is empty.
            // battle_fleet_null is set when the enemy has only one usable fleet, and
            // battleallfleet_null when it has none.
            if (battlestate == BattleState.none)
            {
                if (tempselflist.Count > 0)
                {
                    for (int e = 0; e < tempselflist.Count; e++)
                    {
                        tempselflist[e].posInTeam = e ;
                        tempselflist[e].isEnemyClimbingShip = true;
                        selfFightCorps.AddShip(tempselflist[e]);
                    }

                }
                else if(tempselflist2.Count > 0)
                {
                    for (int e = 0; e < tempselflist2.Count; e++)
                    {
                        tempselflist2[e].posInTeam = e;
                        tempselflist2[e].isEnemyClimbingShip = true;
                        selfFightCorps.AddShip(tempselflist2[e]);
                    }
                }
                else
                {
                }

                if (tempenemylist.Count > 0)
                {
                    for (int e = 0; e < tempenemylist.Count; e++)
                    {
                        tempenemylist[e].posInTeam = e ;
                        tempenemylist[e].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(tempenemylist[e]);
                    }
                    if (tempenemylist2.Count <= 0)
                    {
                        peakarenaController.battle_fleet_null = true;
                    }
                }
                else if(tempenemylist2.Count > 0)
                {
                    peakarenaController.battle_fleet_null = true;
                    for (int e = 0; e < tempenemylist2.Count; e++)
                    {
                        tempenemylist2[e].posInTeam = e;
                        tempenemylist2[e].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(tempenemylist2[e]);
                    }
                }
                else
                {
                    peakarenaController.battleallfleet_null = true;
                }

            }
        }
        else if (peakarenaController.battleNums == 2)
        {
            // After losing round one, the player's fleet 2 meets the enemy's survivors.
            if (battlestate == BattleState.Self_Enemy_0_1)
            {
                selfFightCorps.Clear();
                for (int i = 0; i < tempselflist2.Count; i++)
                {
                    tempselflist2[i].posInTeam = i;
                    tempselflist2[i].isEnemyClimbingShip = true;
                    selfFightCorps.AddShip(tempselflist2[i]);
                }
                if (peakarenaController.enemyAliveWarShip.Count > 0)
                {
                    enemyFightCorps.Clear();
                    for (int i = 0; i < peakarenaController.enemyAliveWarShip.Count; i++)
                    {
                        peakarenaController.enemyAliveWarShip[i].posInTeam = i;
                        peakarenaController.enemyAliveWarShip[i].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(peakarenaController.enemyAliveWarShip[i]);
                    }
                }
            }
            else if (battlestate == BattleState.Self_Enemy_1_0)
            {
                enemyFightCorps.Clear();
                if (tempenemylist2.Count > 0)
                {
                    for (int i = 0; i < tempenemylist2.Count; i++)
                    {
                        tempenemylist2[i].posInTeam = i;
                        tempenemylist2[i].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(tempenemylist2[i]);
                    }
                }
                if(peakarenaController.selfAliveWarShip.Count > 0)
                {
                    selfFightCorps.Clear();
                    for(int i = 0; i<peakarenaController.selfAliveWarShip.Count;i++)
                    {
                        peakarenaController.selfAliveWarShip[i].posInTeam = i;
                        peakarenaController.selfAliveWarShip[i].isEnemyClimbingShip = true;
                        selfFightCorps.AddShip(peakarenaController.selfAliveWarShip[i]);
                        Debug.LogError(selfFightCorps.GetShipList()[i].shipName);
                    }
                }
            }
        }
        else if(peakarenaController.battleNums == 3)
        {
            // A deciding round after a 1_1 split brings in whichever side's fleet 2 has not yet
            // fought, against the other side's survivors.
            if (battlestate == BattleState.Self_Enemy_1_1)
            {
                enemyFightCorps.Clear();
                for (int i = 0; i < tempenemylist2.Count; i++)
                {
                    tempenemylist2[i].posInTeam = i;
                    tempenemylist2[i].isEnemyClimbingShip = true;
                    enemyFightCorps.AddShip(tempenemylist2[i]);
                }
                if (peakarenaController.selfAliveWarShip.Count > 0)
                {
                    selfFightCorps.Clear();
                    for (int i = 0; i < peakarenaController.selfAliveWarShip.Count; i++)
                    {
                        peakarenaController.selfAliveWarShip[i].posInTeam = i;
                        peakarenaController.selfAliveWarShip[i].isEnemyClimbingShip = true;
                        selfFightCorps.AddShip(peakarenaController.selfAliveWarShip[i]);
                    }
                }

            }
            else if(battlestate == BattleState.Enemy_Self_1_1)
            {
                selfFightCorps.Clear();
                for (int i = 0; i < tempselflist2.Count; i++)
                {
                    tempselflist2[i].posInTeam = i;
                    tempselflist2[i].isEnemyClimbingShip = true;
                    selfFightCorps.AddShip(tempselflist2[i]);
                }
                if (peakarenaController.enemyAliveWarShip.Count > 0)
                {
                    enemyFightCorps.Clear();
                    for (int i = 0; i < peakarenaController.enemyAliveWarShip.Count; i++)
                    {
                        peakarenaController.enemyAliveWarShip[i].posInTeam = i;
                        peakarenaController.enemyAliveWarShip[i].isEnemyClimbingShip = true;
                        enemyFightCorps.AddShip(peakarenaController.enemyAliveWarShip[i]);
                    }
                }
            }
        }
        // Only the player's corps has its buffs refreshed here. InitBattle refreshes the enemy
        // corps afterwards.
        WarshipController.RefreshSpellBuff(selfFightCorps.GetShipList(), selfFightCorps.GetShipList());
    }

    /// <summary>
    /// In PvP, the stronger side gets a hit bonus from the power gap over its own power. Self 12000
    /// against 10000 gives 2000/12000 ≈ 0.1667, so hit is about 1666.7 for Self. Equal power gives
    /// 0 for Enemy.
    /// </summary>
    public void InitPvpFightProperty()
    {
        myPvpPlusFightProperty.Clear();
        if (IsPvp())
        {
            int abs = selfFightCorps.GetFightPower() - enemyFightCorps.GetFightPower();
            float p = 0;
            if (abs > 0)
            {
                p = Mathf.Abs(abs) * 1.0f / selfFightCorps.GetFightPower();
                myPvpPlusFightProperty.plusFightCamp = FightCamp.Self;
            }
            else
            {
                p = Mathf.Abs(abs) * 1.0f / enemyFightCorps.GetFightPower();
                myPvpPlusFightProperty.plusFightCamp = FightCamp.Enemy;
            }
            myPvpPlusFightProperty.fightProperty.hit = p * 10000;
            // ReSetFightProperty is called on every non-null ship after the bonus is set.
            foreach (AbsWarship s in selfFightCorps.GetShipList())
            {
                if (s != null)
                {
                    s.ReSetFightProperty();
                }
            }
            foreach (AbsWarship s in enemyFightCorps.GetShipList())
            {
                if (s != null)
                {
                    s.ReSetFightProperty();
                }
            }
        }
    }

    public bool IsPvp()
    {
        // ChampionGame, GuildWar and CrossServerWar always count as PvP. Military rank and arena
        // count only against non-robots, capture only against non-NPCs, and attack and plunder
        // always.
        if (battleMode == BattleMode.ChampionGame || battleMode == BattleMode.GuildWar || battleMode == BattleMode.CrossServerWar)
        {
            return true;
        }
        if (battleMode == BattleMode.MilitaryRank && !militaryRankController.isRobot)
        {
            return true;
        }
        if (battleMode == BattleMode.ArenaFight && !arenaController.isRobot)
        {
            return true;
        }

        if (battleMode == BattleMode.CrossNationUnionWar_Capture && !crossNationUnionWarController.selectUnionPlayer.isNPC)
        {
            return true;
        }
        if (battleMode == BattleMode.CrossNationUnionWar_Attack || battleMode == BattleMode.CrossNationUnionWar_Plunder)
        {
            return true;
        }
        return false;
    }

    private void RandomWaterAndSky()
    {
        // The int Range excludes its upper bound, so this gives 1 to 5, and 5 is turned into 7.
        // The names are sky_01 to sky_04 or sky_07, each with a one-in-five chance and with
        // matching water.
        int skyAndWaterNum = UnityEngine.Random.Range(1, 6);
        if (skyAndWaterNum == 5)
        {
            skyAndWaterNum = 7;
        }
        SkyBoxName = "sky_0" + skyAndWaterNum;
        WaterName = "water_0" + skyAndWaterNum;
    }

    public void ReSetCannonTime()
    {
        // Resets cannon timing on both sides, skipping null corps, lists, ships and ships without
        // a warShip component.
        if (selfFightCorps != null && selfFightCorps.GetShipList() != null)
        {
            foreach (AbsWarship ship in selfFightCorps.GetShipList())
            {
                if (ship != null && ship.warShip != null)
                {
                    ship.warShip.ReSetCannonTime();
                }

            }
        }
        if (enemyFightCorps != null && enemyFightCorps.GetShipList() != null)
        {
            foreach (AbsWarship ship in enemyFightCorps.GetShipList())
            {
                if (ship != null && ship.warShip != null)
                {
                    ship.warShip.ReSetCannonTime();
                }
            }
        }
    }

    /// <summary>
    /// Clears rewards, damage counters and the build view's FinishInit flag before the Battle scene
    /// loads. The build view step is skipped when no instance exists.
    /// </summary>
    private void ClearData()
    {
        ExpNum = 0;
        CaptainPoint = 0;
        Goods.Clear();
        firstRewardGoods.Clear();
        Reward_Currency.Clear();
        DamageValue = 0;
        
        ClearShipDamage();

        if (BuildViewManager.GetInstance() != null)
        {
            BuildViewManager.GetInstance().FinishInit = false;
        }
    }

    /// <summary>
    /// The handler properties from here on each look up their controller again on every access and
    /// return null when the cast fails.
    /// </summary>
    private GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }

    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    private ArenaController arenaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
        }
    }

    private PeakArenaController peakarenaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
        }
    }

    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    private MilitaryRankController militaryRankController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
        }
    }

    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }

    private WorldBossController worldBossController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }

    private ChampionGameController championGameController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController;
        }
    }

    private GuildGuankaController guildGuankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController;
        }
    }

    private GuildController guildController
    {
        get
        {
            return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild);
        }
    }

    /// <summary>
    /// Reached through the guild controller instead of its own handler entry.
    /// </summary>
    private GuildWarManager guildWarManager
    {
        get
        {
            return guildController.guildWarManager;
        }
    }

    private CrossServerWarController crossServerWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController;
        }
    }

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        }
    }

	private WarShipAwakenChallengeController warShipAwakenChallengeController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AwakenChallenge) as WarShipAwakenChallengeController;
		}
	}

    public void StopBattle()
    {
        // Pauses the ship controller and stops the countdown. ContinueBattle undoes both.
        ShipController.Instance.ChangeGameState(FightStatus.Pause);
        remainingTime.Stop = true;
    }

    public void StartUseSkill(bool isSelfShip,AbsWarship ship)
    {
        // Saves the casting ship and the previous state, then switches gameState to UseSkill and
        // stops the clock.
        curSpellShip = ship;
        LastState = gameState;
        gameState = FightStatus.UseSkill;
        remainingTime.Stop = true;
		if(isSpellView && isSelfShip)
		{
			FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
			if(fightPanel != null)
				fightPanel.HideCaptainIcon();
		}
    }

    public void EndUseSkill(bool isSelfShip,bool isUseSpellView = false)
    {
        curSpellShip = null;
        // A pause or end that happened during the skill is kept. Only otherwise does the battle
        // resume and the clock restart.
        if (gameState != FightStatus.Pause && gameState != FightStatus.End)
        {
            gameState = FightStatus.Battle;
            remainingTime.Stop = false;
        }
		// The captain icon is shown again according to the isUseSpellView argument, not the
		// isSpellView field.
		if(isUseSpellView && isSelfShip)
        {
            FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
            if (fightPanel != null)
                fightPanel.ShowCaptainIcon();
        }
    }

    public void ContinueBattle()
    {
        // Resumes the ship controller, but the clock stays stopped while the awaken challenge
        // reborn prompt is open.
        ShipController.Instance.ChangeGameState(FightStatus.Battle);

        /******recover time *********************/
        if(!BattleInRebornState)
		remainingTime.Stop = false;
    }

    /// <summary>
    /// Zeroes the largest single hit and the total damage of every non-null ship on both sides.
    /// </summary>
    public void ClearShipDamage()
    {
        for (int i = 0; i < selfFightCorps.GetShipList().Count; i++)
        {
            if (selfFightCorps.GetShipList()[i] != null)
            {
                selfFightCorps.GetShipList()[i].onceMaxDamage = 0;
                selfFightCorps.GetShipList()[i].allDamage = 0;
            }
        }
        for (int i = 0; i < enemyFightCorps.GetShipList().Count; i++)
        {
            if (enemyFightCorps.GetShipList()[i] != null)
            {
                enemyFightCorps.GetShipList()[i].onceMaxDamage = 0;
                enemyFightCorps.GetShipList()[i].allDamage = 0;
            }
        }
    }

    /// <summary>
    /// onceMaxDamage keeps the largest int attack from non-spell hits, while allDamage adds every
    /// float damage, spells included. For example, hits of 300 and then 200 leave 300 and add 500
    /// to the total.
    /// </summary>
    public void RecordShipDamage(bool isSpellBall, AbsWarship ship, float damage, int attack)
    {
        if (!isSpellBall)
        {
            if (attack > ship.onceMaxDamage)
            {
                ship.onceMaxDamage = attack;
            }
        }
        ship.allDamage += damage;

    }

    public bool IsChangeViewEnable()
    {
        GuankaController tGuankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        // View switching is allowed once MapList has more entries than
        // Config.ShowViewBtnGuanQiaId.
        if (tGuankaController.MapList.Count > Config.ShowViewBtnGuanQiaId)
        {
            return true;
        }
        return false;
    }

    public string GetEnemyName()
    {
        // Each mode returns a specific name when its lookup succeeds. Otherwise this default
        // config string is returned.
        string result = Config.ConfigString[3517];
        switch (battleMode)
        {
            case BattleMode.ArenaFight:
                ArenaPlayerInfo info = arenaController.GetFightArenaPlayerInfo();
                if(info != null)
                {
                    return info.playerName;
                }
                break;
            case BattleMode.ChampionGame:
                if (championGameController.enemyChampionGameTeam != null)
                {
                    return championGameController.enemyChampionGameTeam.name;
                }
                break;
            case BattleMode.ClimbingTower:
                break;
            case BattleMode.MilitaryRank:
                MilitaryPlayerData entity = militaryRankController.GetFightMilitaryEnemyData();
                if(entity != null)
                {
                    return entity.playerName;
                }
                break;
            case BattleMode.PormeteMilitaryRank:
                // The promotion fight is named after the next rank (type plus one), or after the
                // player's own rank when no next rank exists.
                MilitaryRankInfo rankinfo = MilitaryRankPool.GetMilitaryRankInfo((ushort)(militaryRankController.militaryRankData.militaryRankType + 1));
                if (rankinfo != null)
                {
                    return rankinfo.militaryName;
                }
                else
                {
                    return militaryRankController.rankSelfData.militaryRankInfo.militaryName;
                }
            case BattleMode.ResourceGuanka:
                break;
            case BattleMode.ShipFactory:
                break;
            case BattleMode.WorldBoss:
                OfficerInfo officer = OfficerPool.GetInfo(worldBossController.CaptainId);
                if (officer != null)
                {
                    return officer.name;
                }
                break;
            case BattleMode.GuildWar:
                if (guildWarManager.enemyGuildWarTeam != null)
                {
                    return guildWarManager.enemyGuildWarTeam.name;
                }
                break;
            case BattleMode.CrossServerWar:
                List<CrossServerWarPlayerData> players = crossServerWarController.GetEnemyList();
                // Finds the selected enemy's display name in the cross-server enemy list by player
                // id.
                foreach (CrossServerWarPlayerData p in players)
                {
                    if (p.playerId.Equals(crossServerWarController.selectEnemy.playerId))
                    {
                        return p.PlayerName;
                    }
                }
                break;
            case BattleMode.CrossNationUnionWar_Capture:
            case BattleMode.CrossNationUnionWar_Attack:
            case BattleMode.CrossNationUnionWar_Plunder:
                if (crossNationUnionWarController.selectUnionPlayer != null)
                {
                    return crossNationUnionWarController.selectUnionPlayer.PlayerName;
                }
                break;
            case BattleMode.PeakArena:
                PeakArenaPlayerInfo info2 = peakarenaController.GetFightArenaPlayerInfo();
                if(info2 != null)
                {
                    return info2.playerName;
                }
                break;
        }
        return result;
    }

    public FightCamp GetWarShipFightCamp(AbsWarship tShip)
    {
        // Matches by reference. A ship found in neither corps, null included, is reported as Self.
        foreach (AbsWarship s in selfFightCorps.GetShipList())
        {
            if (s != null && tShip == s)
            {
                return FightCamp.Self;
            }
        }
        foreach (AbsWarship s in enemyFightCorps.GetShipList())
        {
            if (s != null && tShip == s)
            {
                return FightCamp.Enemy;
            }
        }
        return FightCamp.Self;
    }


    public AbsWarship GetCommaderShip(AbsWarship tShip)
    {
        // Own ships are matched by reference, while enemies are matched through their warShip
        // component, which must exist on both sides. Returns null when neither corps holds the
        // ship.
        foreach (AbsWarship s in selfFightCorps.GetShipList())
        {
            if (s != null && tShip == s)
            {
                return selfFightCorps.CommaderShip();
            }
        }
        foreach (AbsWarship s in enemyFightCorps.GetShipList())
        {
            if (s != null && tShip.warShip && s.warShip && tShip.warShip == s.warShip)
            {
                return enemyFightCorps.CommaderShip();
            }
        }
        return null;
    }

    /// <summary>
    /// True only for FightDemo and GUANKA. StartBattleE uses it to pick the music and how the scene
    /// is revealed.
    /// </summary>
    public bool IsUseDefaultView()
    {
        if (battleMode == BattleMode.FightDemo || battleMode == BattleMode.GUANKA)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 本船的伤害
    /// </summary>
    public AbsWarship GetMyOnceMaxDamageShip()
    {
        // Uses >= so, on equal damage, the later ship wins. If every value is 0 the last ship is
        // returned, and an empty corps returns null.
        int maxDamage = 0;
        AbsWarship mMaxShip = null;
        for (int i = 0; i < selfFightCorps.GetShipList().Count; i++)
        {
            if ((selfFightCorps.GetShipList() != null) && (selfFightCorps.GetShipList()[i].onceMaxDamage >= maxDamage))
            {
                maxDamage = selfFightCorps.GetShipList()[i].onceMaxDamage;
                mMaxShip = selfFightCorps.GetShipList()[i];
            }
        }
        return mMaxShip;
    }

	private SchoolHandler schoolController
	{
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;}
	}

	private AdvancedShellController advancedShellController {
		get {
			return (AdvancedShellController)GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.AdvancedShell);
		}
	}

    /// <summary>
    /// Applies the speed at once, stores it on GameManager, where StartBattleE reads it, saves it
    /// under "FightTimeScale" in PlayerPrefs and refreshes the current panel.
    /// </summary>
    public void SetFightTimeScale(int scale)
    {
        Time.timeScale = scale;
        GameManager.GetInstance().FightTimeScale = scale;
        PlayerPrefs.SetInt("FightTimeScale", scale);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
