/*
 * Shows the result screen after a resource stage battle. Start caches the BattleController and
 * selects the reward window. Show then picks the win or lose view from BattleController.IsWin; on
 * a win it starts ShowGoods, which waits for the win animation, fills currency slots and reveals
 * item rewards one at a time. On a loss, upgrade checks decide which suggestion buttons animate.
 * Refresh sets IsInit, and every exit or navigation handler needs IsInit and then sets IsEnd, so
 * at most one scene change starts.
 */
using System.Collections;
using System.Collections.Generic;
using Util;
using UnityEngine;

public class ResourceGuankaEndPanel : BasePanel {
    #region UI变量
    public UISprite spriteWin;  //show胜利
    public UISprite spriteLose; //show失败

    public GameObject Windows_Win;  //胜利分界面  
	public GameObject Windows_Lose; //失败分界面
	public GameObject JiangLi;  //胜利界面奖励

    public GameObject ShipShow;
    public GameObject LoseShow;

    public UIGrid ShipGrid;   //Ship
    public UIGrid GoodGrid;   //Goods
    
    public GameObject NoCaptain;//无英雄

    public GameObject NoGoods;//无货物

    public UIGrid currencyGrid;

    public GameObject RewardWindow;
    public UIGrid grid;
    public GameObject Btn_BuyShip; //购买新船
    public GameObject Btn_Unit;//购买舰船格子
    public GameObject Btn_Skill;//购买技能
    public GameObject Btn_Captain;    //雇佣水手长
    public GameObject Btn_SailorLvUp;    //水手升级
    public GameObject Btn_Science;//科研
    public GameObject Btn_Again;//继续战斗
    public GameObject Btn_Next;//下一场跳转的按钮
    #endregion

    private UIItemListPool currencyListPool = new UIItemListPool();
    private ShowWindow CurrentWindow = ShowWindow.Reward;

    /// <summary>
    /// Stays null in test mode, because Start only fetches it outside tests.
    /// </summary>
    private BattleController battleController;
    /// <summary>
    /// Set once a scene change begins; it blocks further exits and ends PlayAni waits early.
    /// </summary>
    private bool IsEnd;
    private bool IsInit;
    public UITexture WinTex;

    public UITexture LoseTex;
    #region Properties
    private ShipHouseController shipHouseController
    {
        get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); }
    }
    public CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }

    private ResourceGuankaController resourceGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController; }
    }

    public enum ShowWindow
    {
        //奖励
        Reward = 1,
        //舰船列表
        ShipList = 2,
        //勋章
        Medal = 3
    }
    public Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }
    #endregion
    void Start()
    {
        // Examine mode swaps in alternate win and lose textures.
        if (AccountControl.isExamineMode)
        {
            WinTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sl_sh");
            LoseTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sb_sh");
        }

        if (!GameManager.GetInstance().IsTest)
        {
            battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
        ShowReward();
    }

    public override IEnumerator Init()
    {
        this.IsEnd = false;
        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        if (fightPanel != null)
        {
            fightPanel.fightTips.Clear();
            // When a fight panel exists, its tips are cleared and the coroutine waits one frame
            // before the currency pool is set up.
            yield return 1;
        }
        // Prepares 5 currency slots under currencyGrid.
        currencyListPool.Init(Config.CurrencyOrItem, 5, currencyGrid.gameObject);
    }

    public override IEnumerator Show()
    {
        if (CurrentWindow == ShowWindow.Reward)
        {
            // Reads battleController, which Start assigns; the goods reveal only starts when the
            // win view ended up active.
            SetResult(battleController.IsWin);
            if (Windows_Win.activeInHierarchy)
            {
                StartCoroutine("ShowGoods");
            }
        }
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        // Once the goods reveal has finished, later refreshes stop here and leave IsInit and the
        // buttons as they are.
        if (!NeedToPlayAni)
        {
            return;
        }
        // Turns on the exit and navigation handlers, which all check IsInit.
        IsInit = true;
        Btn_Again.SetActive(false);
        Btn_Next.SetActive(false);
    }
    List<TweenPosition> shipList = new List<TweenPosition>();
    /// <summary>
    /// Cleared only after every item reward has played its animation; when there are no items it
    /// stays true.
    /// </summary>
    private bool NeedToPlayAni = true;
    public IEnumerator ShowGoods()
    {
        // Polls every half second until the win animation stops.
        while (Windows_Win.GetComponent<Animation>().isPlaying)
        {

            yield return new WaitForSeconds(0.5f);
        }
        List<RewardData> DataList = resourceGuankaController.GetCurrencyData();

        List<Currency> CurrencyList = new List<Currency>();
        foreach (RewardData data in DataList)
        {
            Currency currency = (Currency)data.GetRewardInfo();
            // The reward amount is written into restAmount before the pool fills its slots through
            // SetItem.
            currency.restAmount = data.rewardCount;
            CurrencyList.Add(currency);
        }
        currencyListPool.Refresh(CurrencyList, "SetItem");
        if (resourceGuankaController.GetItemData().Count > 0)
        {
            int index = 0;
            List<RewardData> datalist = resourceGuankaController.GetItemData();
            foreach (RewardData data in datalist)
            {

                Debug.LogError(datalist.Count);
                // One goods item is created per item reward, and each animation is awaited before
                // the next item appears, so the items reveal one after another.
                GameObject goods = ResManager.LoadExist(Config.ComponentItemPath + Config.GuankaGoodsItem) as GameObject;
                GameObject go = NGUITools.AddChild(GoodGrid.gameObject, goods);
                GuankaGoodsItem item = go.GetComponent<GuankaGoodsItem>();
                item.SetData(data);
                GoodGrid.Reposition();
                item.ani.Play();
                yield return StartCoroutine(PlayAni(item.ani));
                index++;
            }
        }
        else
        {
            yield break;
        }
        NeedToPlayAni = false;
   }

    public void ResetGoodsPos(int index, GameObject go)
    {
        // Items sit 150 units apart on x; for example, index 2 is placed at x 300.
        go.transform.localPosition = new Vector3(index * 150, 0, 0);
    }
    public void SetResult(bool isWin)
    {
        if (isWin)
        {
            Windows_Win.SetActive(true);
            Windows_Lose.SetActive(false);
            Animation anim = Windows_Win.GetComponent<Animation>();
            // The animation is only started when it is not already running, so repeated Show calls
            // do not restart it.
            if (anim != null)
            {
                if (!anim.isPlaying)
                {
                    Windows_Win.GetComponent<Animation>().Play();
                }
            }
        }
        else
        {
            Windows_Win.SetActive(false);
            Windows_Lose.SetActive(true);

            LoseShow.SetActive(true);
            if (Windows_Lose.GetComponent<Animation>())
            {
                Windows_Lose.GetComponent<Animation>().Play();
            }
            // On a loss, each suggestion button's Animation is enabled only when its matching
            // upgrade check passes.
            if (shipHouseController.CheckUnit() != null)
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
            // The sailor button stays hidden until sailors are open.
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
            // The grid is repositioned because button visibility may have changed.
            LoseShow.GetComponent<UIGrid>().Reposition();
        }
    }

    public void ShowReward()
    {
        NGUITools.SetActive(this.RewardWindow, true);
        this.CurrentWindow = ShowWindow.Reward;
    }

    public void ResetPos(int index, GameObject go)
    {
        // Lays items out three per row, 280 wide and 200 tall; for example, index 4 gives row 1,
        // column 1, so position (280, -200).
        int row = index / 3;
        int all = index;

        if (index % 3 == 0)
        {
            all = 0;
        }
        else
        {
            all = index % 3;
        }
        go.transform.localPosition = new Vector3(0 + all * 280, 0 - row * 200, 0);
    }

    private IEnumerator PlayAni(Animation ani)
    {
        // Stops waiting early if the panel has ended; the animation is stopped in either case.
        while (!IsEnd && ani.isPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }
        ani.Stop();
    }

    public void Exit()
    {
        // Needs IsInit and no earlier exit, so the scene change happens at most once and never
        // before Refresh has run.
        if (!IsEnd && IsInit)
        {     
            IsEnd = true;
            battleController.ChangeScene();            
        }
    }

  public override void ReturnBack()
    {
        if (!IsEnd && IsInit)
        {
            IsEnd = true;
            battleController.ChangeScene();
        }
    }

    public void BuyShip()
    {
        ShipBluePrintsController shipBluePrintsController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        if (shipBluePrintsController.Check())
        {
            if (!IsEnd && IsInit)
            {
                IsEnd = true;
                // The coroutine runs on GameManager rather than on this panel.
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
        Officer officer = this.shipHouseController.CheckCaptainSkill();
        if (officer != null)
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
            SailorController sailorController = (SailorController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor);
            if (shipHouseController.CheckSailorOpen())
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.SailorLvUp));
            }
            else
            {
                // Builds the tip from two config strings placed around the captain level needed by
                // sailor open entry 1.
                string str = Config.ConfigString[200] + SailorPool.GetOpenInfo(1).needCaptainLv.ToString() + Config.ConfigString[202];
                TipManager.GetInstance().ShowFloatTip(str);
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
            // Proceeds only when the player's level reaches the level in construction open entry
            // 17; otherwise the entry's notice is shown.
            ConstructionOpenInfo openInfo = ConstructionPool.GetOpenInfo(17);
            if (player.level >= openInfo.lv)
            {
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.Institute));
                IsEnd = true;
            }
            else
            {
                TipManager.GetInstance().ShowFloatTip(openInfo.notice);
            }
        }
    }

    #region 在副本结算界面添加继续战斗按钮和 下一场 按钮
    //继续战斗
    public void ChallengeAgain()
    {
        // Restarts the GuankaController's current map through GuankaAction, not through a resource
        // stage request.
        GuankaAction.GetInstance().ApplyStartBattle((ushort)guankaController.CurrentMapInfo.id);
    }
    //下一场
    public void NextGuanka()
    {
        // Looks for the current map among the maps of its level; if it is not found, nothing is
        // sent.
        List<GuankaMapInfo> infoList = GuankaPool.GetInstance().GetMapListInfoForLv(guankaController.CurrentMapInfo.level);
        for (int i = 0; i < infoList.Count; i++)
        {
            if (guankaController.CurrentMapInfo == infoList[i])
            {
                // The last map in the list is replayed instead of advancing.
                if (i == infoList.Count - 1)//表明打的是boss关
                {
                    GuankaAction.GetInstance().ApplyStartBattle((ushort)guankaController.CurrentMapInfo.id);
                    return;
                }
                else
                {
                    if (guankaController.CurrentMapInfo.IsBossStage)
                    {
               // After a boss stage, the current scene moves to the scene with the next id before
               // the next map starts.
               guankaController.CurrentSceneInfo = guankaController.GetSceneInfo(guankaController.CurrentSceneInfo.id+1);
                    }
                    GuankaAction.GetInstance().ApplyStartBattle((ushort)infoList[i + 1].id);
                    return;
                }
            }
        }
    }


    #endregion

    private GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }


    private InstituteController instituteController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
        }
    }

}
