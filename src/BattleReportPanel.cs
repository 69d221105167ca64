/*
 * Drives the post-battle result panel. Refresh picks the win or loss window from the battle
 * controller. On a win it fills the experience label, level, progress bar and star tints, then
 * starts coroutines that reveal captain rows one per frame and goods one per animation. On a loss
 * it enables animations on the strengthening buttons whose checks pass. IsInit is set by the first
 * Refresh and IsEnd by the first leave action; together they gate every navigation method so the
 * panel leaves the battle at most once. Controllers are fetched from the current player on each
 * access, except the battle controller, which is taken in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BattleReportPanel : BasePanel {
    /// <summary>
    /// Selects which window Refresh fills; values count up from 1, so ShipList is 2 and Medal is 3.
    /// </summary>
    public enum ShowWindow {
        Reward = 1,
        ShipList,
        Medal,
    }

    public UISprite spriteWin;
    public UISprite spriteLose;
    public GameObject Windows_Win;
    public GameObject Windows_Lose;

    public GameObject XunZhang;
    public GameObject JiangLi;

    public GameObject ShipShow;
    public GameObject LoseShow;

    public List<GameObject> windows;

    public UIGrid ShipGrid;
    public UIGrid GoodGrid;
    public GameObject NoCaptain;
    public GameObject NoGoods;

    public UIGrid currencyGrid;

    public UINum ExpNum;
    public UILabel label_exp;


    public GameObject RewardWindow;
    public GameObject ShipListWindow;
    public UIGrid grid;

    //这里是按钮
    public GameObject Btn_BuyShip;
    public GameObject Btn_Unit;
    public GameObject Btn_Skill;
    public GameObject Btn_Captain;
    public GameObject Btn_SailorLvUp;
    public GameObject Btn_Science;

    public ProgressBarItem barItem;

    public UINum LvNum;

    /// <summary>
    /// Fixed captain slots; ShowCaptain shows as many of them as there are fighting captains.
    /// </summary>
    public List<CaptainExpItem> captainItemList;

    public GameObject Btn_Again;
    public GameObject Btn_Next;
    public UIGrid Grid_Cap;

    public List<UITexture> StarList;



    private BattleController battleController;
    /// <summary>
    /// Each of these properties looks the controller up on the player at every access, so no
    /// reference is held by the panel.
    /// </summary>
    private GuankaController guankaController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; } }
    private ShipHouseController shipHouseController { get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); } }
    private InstituteController instituteController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; } }

    /// <summary>
    /// Refresh branches on this value; ShowReward sets it back to Reward.
    /// </summary>
    private ShowWindow CurrentWindow = ShowWindow.Reward;

    /// <summary>
    /// Becomes true on the first leave or navigation action. After that every such action is
    /// ignored and PlayAni stops waiting on item animations.
    /// </summary>
    private bool IsEnd = false;
    /// <summary>
    /// Set at the end of Refresh; until then Exit and the navigation buttons do nothing.
    /// </summary>
    private bool IsInit = false;

    /// <summary>
    /// Pool of currency rows parented under currencyGrid; Init must build it before ShowGoods
    /// refreshes it.
    /// </summary>
    private UIItemListPool currencyListPool = new UIItemListPool();

    /// <summary>
    /// Cleared only when ShowGoods has played every goods item, after which Refresh skips the whole
    /// result sequence. If the battle gave no goods it stays true, and a later Refresh runs the
    /// sequence again.
    /// </summary>
    private bool NeedToPlayAni = true;

    private List<TweenPosition> shipList = new List<TweenPosition>();

    public UITexture WinTex;
    public UITexture LoseTex;

    public GameObject RuessShareBT;

    public CurrencyController currencyController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }

    public Player player {
        get {
            return GameManager.GetInstance().GetPlayer();
        }
    }

    // Use this for initialization
    void Start () {
        if (AccountControl.isExamineMode)
        {
            // Examine mode swaps both result textures for ones loaded from Resources.
            WinTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sl_sh");
            LoseTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sb_sh");
        }
        // In test mode battleController is not fetched and stays null.
        if (!GameManager.GetInstance().IsTest)
        {
            battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
        
        ShowReward();
    }

    public override IEnumerator Init()
    {
        IsEnd = false;

        // Old fight tips are cleared and one frame is yielded before the currency pool is built.
        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        if (fightPanel != null)
        {
            fightPanel.fightTips.Clear();
            yield return 1;
        }

        currencyListPool.Init(Config.CurrencyOrItem, 1, currencyGrid.gameObject);
    }

    public override void Refresh()
    {
        base.Refresh();

        // Once the reward sequence has completed, further refreshes leave the screen as it is.
        if (!NeedToPlayAni)
        {
            return;
        }
        
        if (CurrentWindow == ShowWindow.Reward)
        {
            SetResult(battleController.IsWin);
            // Only the win window gets experience, stars, captains and goods here; the loss window
            // is set up entirely inside SetResult.
            if (Windows_Win.activeInHierarchy)
            {
                ///设置获得的SAN经验值
                label_exp.text = "+" + battleController.ExpNum.ToString();
                ///设置等级（首个面板）
                LvNum.SetNum(player.level);

                // The level-up thresholds come from the level and experience the player had before
                // this battle plus the gained amount, so the bar starts from LastExp rather than
                // the current value.
                List<float> levelUpExpList = PlayerPool.GetPlayerLvUpExp_List(player.LastLv, player.LastExp, battleController.ExpNum);
                StartCoroutine(barItem.Begin(player.LastExp, battleController.ExpNum,levelUpExpList));
                StartCoroutine("ShowGoods");
                
                HideNoReward();
                StartCoroutine(ShowCaptain());

                // There are three star slots. The first StarNum get the tint (1,1,1) and the rest
                // get (0,1,1). With StarNum 2, slots 0 and 1 get (1,1,1) and slot 2 gets (0,1,1).
                for (int i = 0; i < 3; i++)
                {
                    if (i < guankaController.StarNum)
                    {
                        StarList[i].color = new Color(1, 1, 1);
                    }
                    else
                    {
                        StarList[i].color = new Color(0, 1, 1);
                    }   
                }

            }
        }

        else if (CurrentWindow == ShowWindow.ShipList)
        {
            // The ShipList window is filled by a coroutine started by its name.
            StartCoroutine("ShowShipList");
        }

        IsInit = true;

        // The replay button appears once MapList holds more than seven maps; the next button is
        // hidden in both branches.
        if (guankaController.MapList.Count > 7)
        {
            Btn_Again.SetActive(true);
            Btn_Next.SetActive(false);
        }
        else
        {
            Btn_Again.SetActive(false);
            Btn_Next.SetActive(false);
        }

        //是否是俄罗斯地区的玩家
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            //是否解锁分享关卡
            if (guankaController.MapList.Count > 12)
            {
                // The share button appears only for Russian or Europe area players whose MapList
                // holds more than twelve maps, and then only when ShareManager reports that
                // sharing is possible.
                RuessShareBT.SetActive(ShareManager.GetInstance().CanShare());
            }
            else
            {
                RuessShareBT.SetActive(false);
            }
        }
        else
        {
            RuessShareBT.SetActive(false);
        }

    }

    private void HideNoReward()
    {
        // Only re-lays out the grid; nothing is deactivated here.
        grid.Reposition();
    }




    /// <summary>
    /// Hides every captain slot, then activates one slot per fighting captain of the player's
    /// corps, yielding one frame per slot. Captains beyond the slot count are not shown; with 2
    /// captains and 4 slots, slots 2 and 3 stay hidden.
    /// </summary>
    public IEnumerator ShowCaptain()
    {
        int i = 0;
        List<Officer> captainList = battleController.selfFightCorps.GetFightCaptainList();
        for (i = 0; i < captainItemList.Count; i++)
        {
            captainItemList[i].gameObject.SetActive(false);
        }
        for (i = 0; i < captainItemList.Count; i++)
        {
            if (i < captainList.Count)
            {
                captainItemList[i].gameObject.SetActive(true);
                captainItemList[i].SetItemValue(captainList[i]);
            }
            yield return 1;
        }
        // Layout runs once every slot has its final active state.
        Grid_Cap.Reposition();
    }

    /// <summary>
    /// Polls every half second until the win animation stops, then fills the currency rows and
    /// reveals the goods one at a time.
    /// </summary>
    public IEnumerator ShowGoods()
    {
        while (Windows_Win.GetComponent<Animation>().isPlaying){
            yield return new WaitForSeconds(0.5f);
        }

        List<Currency> currencyList = new List<Currency>();
        for (int i = 0; i < battleController.Reward_Currency.Count; i++)
        {
            // Currencies whose restAmount is zero are left out of the list.
            if (battleController.Reward_Currency[i].restAmount != 0)
            {
                currencyList.Add(battleController.Reward_Currency[i]);
            }
        }

        currencyListPool.Refresh(currencyList, "SetItem", string.Empty);

        if (battleController.Goods.Count > 0)
        {
            int index = 0;
            // Each goods id gets a new item instantiated from the prefab. The next item is added
            // only after this one's animation ends or the panel starts leaving.
            foreach (int id in battleController.Goods.Keys)
            {
                var go_res = ResManager.LoadExist(Config.ComponentItemPath + Config.GuankaGoodsItem) as GameObject;
                GameObject go = NGUITools.AddChild(GoodGrid.gameObject, go_res);
                GuankaGoodsItem item = go.GetComponent<GuankaGoodsItem>();
                item.SetItemValue(id);

                NoGoods.SetActive(false);

                GoodGrid.Reposition();
                item.ani.Play();

                yield return StartCoroutine(PlayAni(item.ani));
                index++;
            }
        }
        else
        {
            // With no goods the placeholder is shown and the coroutine ends before NeedToPlayAni
            // is cleared.
            NoGoods.SetActive(true);
            yield break;
        }

        NeedToPlayAni = false;
    }

    public void ResetGoodsPos(int index, GameObject go)
    {
        // Places a goods item on a single row, 150 units apart; index 2 goes to x = 300.
        go.transform.localPosition = new Vector3(index * 150, 0, 0);
    }





    /// <summary>
    /// Shows exactly one of the two result windows.
    /// </summary>
    public void SetResult(bool isWin)
    {
        if (isWin) {
            Windows_Win.SetActive(true);
            Windows_Lose.SetActive(false);

            Animation anim = Windows_Win.GetComponent<Animation>();
            // The win animation starts only if it is not already playing, so a repeated Refresh
            // does not restart it.
            if (anim != null && !anim.isPlaying) {
                Windows_Win.GetComponent<Animation>().Play();
            }

        }else{
            Windows_Win.SetActive(false);
            Windows_Lose.SetActive(true);
            LoseShow.SetActive(true);

            if (Windows_Lose.GetComponent<Animation>())
            {
                Windows_Lose.GetComponent<Animation>().Play();
            }
            
            // Each strengthening button's animation is enabled only when its check passes and
            // disabled otherwise.
            if (shipHouseController.CheckUnit())
            {
                Btn_Unit.GetComponent<Animation>().enabled = true;
            }
            else
            {
                Btn_Unit.GetComponent<Animation>().enabled = false;
            }

            if (shipHouseController.CheckCaptainSkill() != null)
            {
                Btn_Skill.GetComponent<Animation>().enabled = true;
            }
            else
            {
                Btn_Skill.GetComponent<Animation>().enabled = false;
            }
            ShipBluePrintsController shipBluePrintsController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;

            if (shipBluePrintsController.Check())
            {
                Btn_BuyShip.GetComponent<Animation>().enabled = true;
            }
            else
            {
                Btn_BuyShip.GetComponent<Animation>().enabled = false;
            }

            if (instituteController.CheckProjectDataCanLvUp())
            {
                Btn_Science.GetComponent<Animation>().enabled = true;
            }
            else
            {
                Btn_Science.GetComponent<Animation>().enabled = false;
            }

            // The sailor button is hidden entirely until sailors are open; its animation then
            // follows CheckLvSalior.
            if (shipHouseController.CheckSailorOpen())
            {
                Btn_SailorLvUp.gameObject.SetActive(true);
            }
            else
            {
                Btn_SailorLvUp.gameObject.SetActive(false);
            }

            if (shipHouseController.CheckLvSalior())
            {
                Btn_SailorLvUp.GetComponent<Animation>().enabled = true;
            }
            else
            {
                Btn_SailorLvUp.GetComponent<Animation>().enabled = false;
            }
            
            // The loss grid is laid out again because the sailor button may have been shown or
            // hidden above.
            LoseShow.GetComponent<UIGrid>().Reposition();
        }
    }







    public void SetExpNum(int num)
    {
        ExpNum.num = num;
    }

    public void ShowReward()
    {
        NGUITools.SetActive(RewardWindow, true);
        CurrentWindow = ShowWindow.Reward;
    }

    public void RuessShare()
    {

        var channel = (int)AccountControl.Channel;
        // Shares using the account channel and the current map's name.
        ShareManager.GetInstance().Share_NarmalGuanka(AccountControl.Channel, guankaController.CurrentMapInfo.name.ToString());
    }

    public void ResetPos(int index, GameObject go)
    {
        // Lays items out three per row, 280 units apart horizontally and 200 apart vertically.
        // Both branches give the column index % 3. Index 4 gives row 1, column 1, so the position
        // is (280, -200).
        int lineNum = index / 3;
        int newIndex = index;
        if (index % 3 == 0)
        {
            newIndex = 0;
        }
        else
        {
            newIndex = index % 3;
        }
        go.transform.localPosition = new Vector3(0 + newIndex * 280, 0 - lineNum * 200, 0);

    }

    IEnumerator PlayAni(Animation ani)
    {
        // Polls every 0.1 s until the animation ends or IsEnd is set, then stops it, so leaving
        // the panel cuts the goods sequence short.
        while (!IsEnd && ani.isPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }
        ani.Stop();
    }



    private ArenaController arenaController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }

    public void Exit()
    {
        // Leaves the battle only once; later calls, and calls made before the first Refresh, are
        // ignored.
        if (!IsEnd && IsInit)
        {
            IsEnd = true;
            battleController.ChangeScene();
            GuideFinish();
        }
    }

    private void GuideFinish()
    {
        // Advances the tutorial guides tied to the map just shown. Each check compares
        // CurShowMapInfo with a fixed slot of MapList, and the Count test keeps that index in
        // range.
        GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        GuideController guideController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        PlotController plotController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT) as PlotController;

        // While the Guanka guide is unfinished, whatever guide is current moves to its next step.
        if (!guideController.IsFinishGuide(GuideType.Guanka) && guideController.CurGuide != null)
        {
            guideController.CurGuide.DoNextStep();
        }

        if (guankaController.MapList.Count >= 2 && !guideController.IsFinishGuide(GuideType.BluePrints) && guankaController.CurShowMapInfo != null && guankaController.CurShowMapInfo == guankaController.MapList[1])
        {
            TipManager.GetInstance().ShowTip(40002);
        }
        // On the third map the second ship is also granted, provided the player owns either of the
        // plot's friend warships.
        if (guankaController.MapList.Count >= 3 && !guideController.IsFinishGuide(GuideType.CaptainSchool) && guankaController.CurShowMapInfo != null && guankaController.CurShowMapInfo == guankaController.MapList[2])
        {
            if (guideController.CurGuide != null)
            {
                guideController.CurGuide.DoNextStep();
            }
                
            WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
            if (warshipController.GetWarship(plotController.FriendId) != null || warshipController.GetWarship(plotController.Axis_FriendShip_IDs[0]) != null)
            {
                plotController.GetPlayerSecondShip();
            }
        }
            
        if (guankaController.MapList.Count >= 4 && !guideController.IsFinishGuide(GuideType.CaptianSkill) && guankaController.CurShowMapInfo != null && guankaController.CurShowMapInfo == guankaController.MapList[3])
        {
            if (guideController.CurGuide != null)
            {
                guideController.CurGuide.DoNextStep();
            }
        }
            
        if (guankaController.MapList.Count >= 5 && !guideController.IsFinishGuide(GuideType.ShipHouse) && guankaController.CurShowMapInfo != null && guankaController.CurShowMapInfo == guankaController.MapList[4])
        {
            if (guideController.CurGuide != null)
            {
                guideController.CurGuide.DoNextStep();
            }
        }
        // Mission is reached only through the else branch, so on the sixth map it is handled only
        // once FightAgain5 is finished.
        if (guankaController.MapList.Count >= 6 && !guideController.IsFinishGuide(GuideType.FightAgain5))
        {
            if (guankaController.CurShowMapInfo != null && guankaController.CurShowMapInfo == guankaController.MapList[5])
            {
                if (guideController.CurGuide != null)
                {
                    guideController.CurGuide.DoNextStep();
                }
            }
                
        }
        else if (guankaController.MapList.Count >= 6 && !guideController.IsFinishGuide(GuideType.Mission) && guankaController.CurShowMapInfo != null && guankaController.CurShowMapInfo == guankaController.MapList[5])
        {
            if (guideController.CurGuide != null)
            {
                guideController.CurGuide.DoNextStep();
            }
        }
    }

    /// <summary>
    /// The navigation buttons share one pattern: a failed check shows a tip; otherwise IsEnd is
    /// switched on once and ChangeSceneS runs as a coroutine on the GameManager rather than on this
    /// panel.
    /// </summary>
    public void BuyShip()
    {
        ShipBluePrintsController shipBluePrintsController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;

        if (shipBluePrintsController.Check())
        {
            if (!IsEnd && IsInit)
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.BluePrints));
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50001);
        }
    }

    public void LvUpSkill()
    {

        Officer captain = shipHouseController.CheckCaptainSkill();
        if (captain != null)
        {
            if (!IsEnd && IsInit)
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.CaptainSkill));
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50004);
        }
    }

    public void SailorLvUp()
    {
        if (!IsEnd && IsInit)
        {
            SailorController sailController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
            if (shipHouseController.CheckSailorOpen())
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.SailorLvUp));
            }
            else
            {
                // The floating tip is built from two config strings placed around the captain
                // level required by sailor open info 1.
                string Tips = Config.ConfigString[200] + SailorPool.GetOpenInfo(1).needCaptainLv.ToString() + Config.ConfigString[202];
                TipManager.GetInstance().ShowFloatTip(Tips);
            }
        }
    }

    public void LvUpUint()
    {
        if (shipHouseController.CheckUnit() != null)
        {
            if (!IsEnd && IsInit)
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.ShipHouseRift));
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50002);
        }
    }

    public void HireCaptain()
    {
        if (!IsEnd && IsInit)
        {
            IsEnd = true;
            GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.CaptainSchool));
        }
    }

    public void Science()
    {
        if (!IsEnd && IsInit)
        {
            ConstructionOpenInfo construction = ConstructionPool.GetOpenInfo((int)ConstructionType.Institute);
            // The institute button works only once the player level reaches the Institute's open
            // level; otherwise its notice is shown and IsEnd stays false.
            if (player.level >= construction.lv)
            {
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.Institute));
                IsEnd = true;
            }
            else
            {
                TipManager.GetInstance().ShowFloatTip(construction.notice);
            }

        }
    }

    public void ChallengeAgain()
    {
        // Starts the current map again.
        GuankaAction.GetInstance().ApplyStartBattle((ushort)guankaController.CurrentMapInfo.id);
    }

    public void NextGuanka()
    {
        // Finds the current map among the maps of its level. If it is the last one, the same map
        // is started again. Otherwise a boss stage first moves CurrentSceneInfo to the next scene
        // id, and then the battle is applied for the next map's id. If the map is not found,
        // nothing starts.
        List<GuankaMapInfo> lst = GuankaPool.GetInstance().GetMapListInfoForLv(guankaController.CurrentMapInfo.level);
        for (int i = 0; i < lst.Count; i++)
        {
            if (guankaController.CurrentMapInfo == lst[i])
            {
                if (i == lst.Count - 1)
                {
                    GuankaAction.GetInstance().ApplyStartBattle((ushort)guankaController.CurrentMapInfo.id);
                    break;
                }
                else
                {
                    if (guankaController.CurrentMapInfo.IsBossStage)
                    {
                        guankaController.CurrentSceneInfo = guankaController.GetSceneInfo(guankaController.CurrentSceneInfo.id + 1);
                    }
                    GuankaAction.GetInstance().ApplyStartBattle((ushort)lst[i + 1].id);
                    break;
                }
            }
        }
    }

    public override void ReturnBack()
    {
        // Back navigation goes through the same one-time exit as Exit.
        Exit();
    }

}
