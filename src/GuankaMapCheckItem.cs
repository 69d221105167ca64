/*
 * Shows the detail view for one GuankaMapInfo. SetItemValue also makes that map the controller's
 * current map, then Refresh redraws stars, drop goods, challenge or reset state, the fight-power
 * requirement, sweep buttons, energy cost, currencies and experience. CleanOut and CleanOutForMany
 * check VIP flags and stars before calling GuankaController.ApplyMopUp. EnterIn and
 * ReSetGuankaCount act on the controller's current map. Init must run before Refresh so both item
 * pools have their prefabs and parent grids.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuankaMapCheckItem : MonoBehaviour, IItemValue
{
    /// <summary>
    /// Set only by SetItemValue; Refresh does nothing while it is null.
    /// </summary>
    private GuankaMapInfo mapInfo;
    public UILabel labChallengeNum;
    public GameObject[] StarList;
    public UIGrid GoodGrid;
    /// <summary>
    /// Each button and its Lock object are switched so that exactly one of the pair is shown.
    /// </summary>
    public GameObject btnCheckOut; //扫荡1次
    public GameObject btnCheckOutLock;
    public GameObject btnCheckOut10;  //扫荡10次
    public GameObject btnCheckOut10Lock;
    public GameObject mopUpObj;
    public UILabel PowerLabel;
    public GameObject reSetObj;
    public GameObject noReSetObj;
    public UILabel reSetDimLabel;
    public UILabel reSetCountLabel;

    public UILabel label_CostEnery;
    public Animation showAnimaiton;
    public UIGrid currencyGrid;
    public UILabel label_Exp;
    public Animation pageAni;
    public UILabel Label_Tips;

    public GameObject fightButton;
    public GameObject needFightPowerObj;
    public UILabel labNeedFightPower;

    /// <summary>
    /// Both pools get their prefab name, the count 5 and their grid in Init.
    /// </summary>
    private UIItemListPool goodItemListPool = new UIItemListPool();
    private UIItemListPool currencyListPool = new UIItemListPool();

    public GameObject tipsTitle;
    public UILabel dimlabel;

    // Use this for initialization
    void Start()
    {
        mopUpObj.SetActive(false);
        // Gates the single sweep on vipLevel 3. Refresh later overwrites these buttons from the
        // VipInfo table, so whichever of the two runs last decides what is shown.
        if (GameManager.GetInstance().GetPlayer().vipLevel < 3)
        {
            btnCheckOut.SetActive(false);
            btnCheckOutLock.SetActive(true);
        }
        else
        {
            btnCheckOut.SetActive(true);
            btnCheckOutLock.SetActive(false);
        }
    }

    public void Init()
    {
        goodItemListPool.Init(Config.GuankaGoodsItem, 5, GoodGrid.gameObject);
        currencyListPool.Init(Config.CurrencyOrItem, 5, currencyGrid.gameObject);
    }

    /// <summary>
    /// 赋值
    /// </summary>
    /// <param name="item"></param>
    public void SetItemValue(object item)
    {
        mapInfo = (GuankaMapInfo)item;
        // Routed by the map's own level. EnterIn and ReSetGuankaCount read this back, so they act
        // on the last map set here.
        guankaController.CurrentMapInfo = mapInfo;
        Refresh();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        if (mapInfo != null)
        {
            // Hides every star, then shows the first StarNums of them; for example, 2 lights
            // indexes 0 and 1. A StarNums larger than StarList.Length throws.
            for (int i = 0; i < StarList.Length; i++)
            {
                StarList[i].SetActive(false);
            }
            for (int i = 0; i < mapInfo.StarNums; i++)
            {
                StarList[i].SetActive(true);
            }

            RefreshGoodsItem();

            //战斗按钮
            //战斗次数
            labChallengeNum.text = mapInfo.challengeNum.ToString();
            // With attempts left, the reset views are hidden and fight power decides between the
            // fight button and the power requirement. With none left, the fight button is hidden
            // and, when power is enough, reSetCount decides between the reset offer and the
            // no-reset view.
            if (mapInfo.challengeNum > 0)
            {
                NGUITools.SetActive(this.reSetObj, false);
                NGUITools.SetActive(this.noReSetObj, false);
				//战力判断
                if (GameManager.GetInstance().GetPlayer().fightPower >= mapInfo.needCombat)
                {
                    this.fightButton.SetActive(true);
                    this.needFightPowerObj.SetActive(false);
                }
                else
                {
                    this.fightButton.SetActive(false);
                    this.needFightPowerObj.SetActive(true);
                    this.labNeedFightPower.text = mapInfo.needCombat.ToString();
                }
            }
            else                                             //战斗次数没有
            {
                this.fightButton.SetActive(false);
                if (GameManager.GetInstance().GetPlayer().fightPower >= mapInfo.needCombat)
                {
                    needFightPowerObj.SetActive(false);
                    if (mapInfo.reSetCount > 0)
                    {
                        NGUITools.SetActive(this.reSetObj, true);
                        NGUITools.SetActive(this.noReSetObj, false);
                        this.reSetDimLabel.text = mapInfo.reSetNeedDim.ToString();
                        // Both labels show the same reSetNeedDim cost.
                        this.dimlabel.text = mapInfo.reSetNeedDim.ToString();
                        this.reSetCountLabel.text = mapInfo.reSetCount.ToString();
                    }
                    else
                    {
                        NGUITools.SetActive(this.reSetObj, false);
                        NGUITools.SetActive(this.noReSetObj, true);
                    }
                }
                else//战力不足
                {
                    this.fightButton.SetActive(false);
                    this.needFightPowerObj.SetActive(true);
                    this.labNeedFightPower.text = mapInfo.needCombat.ToString();
                    NGUITools.SetActive(this.reSetObj, false);
                    NGUITools.SetActive(this.noReSetObj, true);
                }
            }


            //VIP开启判断
            VipInfo vipInfo = VipPool.GetVipInfoBytLevel(GameManager.GetInstance().GetPlayer().vipLevel);
            // Without a VipInfo entry or with isSaodang 0, single sweep still unlocks at player
            // level 20 or above; below that, the lock and ConfigString[1093] are shown.
            if (vipInfo == null || vipInfo.isSaodang == 0)
            {
                if (GameManager.GetInstance().GetPlayer().level >= 20)
                {
                    btnCheckOut.SetActive(true);
                    btnCheckOutLock.SetActive(false);
                }
                else
                {
                    btnCheckOut.SetActive(false);
                    btnCheckOutLock.SetActive(true);
                    Label_Tips.text = Config.ConfigString[1093];
                    Label_Tips.gameObject.SetActive(true);
                }
            }
            else
            {
                btnCheckOut.SetActive(true);
                btnCheckOutLock.SetActive(false);
            }
            // ConfigString[1040] appears only when single sweep is allowed but ten sweeps are not.
            // Later writes replace earlier tips, and Label_Tips is hidden only in the ten-sweep
            // branch outside VIP 4–5. In every other case it keeps whatever it last showed.
            if (vipInfo == null || vipInfo.isSaodangTen == 0)
            {
                btnCheckOut10.SetActive(false);
                btnCheckOut10Lock.SetActive(true);
                if (vipInfo != null && vipInfo.isSaodang != 0)
                {
                    Label_Tips.text = Config.ConfigString[1040];
                    Label_Tips.gameObject.SetActive(true);
                }
            }
            else
            {
                btnCheckOut10.SetActive(true);
                btnCheckOut10Lock.SetActive(false);
                if (GameManager.GetInstance().GetPlayer().vipLevel >= 4 && GameManager.GetInstance().GetPlayer().vipLevel < 6)
                {
                    Label_Tips.text = Config.ConfigString[1094];
                    Label_Tips.gameObject.SetActive(true);
                }
                else
                {
                    Label_Tips.gameObject.SetActive(false);
                }
            }
            //体力 根据是否有半价体力消耗活动而改变
            int disCount = limitActivityController.GetDisCount(ActivityType.ENERGY_HALVED);
            if (disCount > 0)
            {
                // disCount is used as a ratio over 10000 and rounded up. For example, costEnergy 5
                // with disCount 5000 gives 2.5, which shows as "3".
                label_CostEnery.text = Mathf.CeilToInt(mapInfo.costEnergy * (disCount * 1.0f / 10000)).ToString();
            }
            else
            {
                label_CostEnery.text = mapInfo.costEnergy.ToString();
            }

            //金币
            List<GameObject> goods_items_currency = currencyListPool.Refresh(mapInfo.CurrencyList.Count);
            if (goods_items_currency != null)
            {
                for (int i = 0; i < goods_items_currency.Count; ++i)
                {
                    // The index guard fills only as many cells as CurrencyList holds.
                    if (i < mapInfo.CurrencyList.Count)
                    {
                        goods_items_currency[i].GetComponent<CurrencyOrItem>().SetItem(mapInfo.CurrencyList[i]);
                    }
                }
            }
            currencyGrid.Reposition();

            //经验
            label_Exp.text = mapInfo.winExperience.ToString();
        }
    }

    public void RefreshGoodsItem()
    {        
        // Drop item ids come from GuankaPool by map id, not from GoodList. The loop assumes the
        // pool list holds at least dropItem.Count items after Refresh.
        List<int> dropItem = GuankaPool.GetInstance().GetDropItem(mapInfo.id);
        Debug.Log("mapInfo.dropModelId++" + dropItem.Count);
        goodItemListPool.Refresh(dropItem.Count);
        List<GameObject> items = goodItemListPool.GetItemList();
        for (int i = 0; i < dropItem.Count; i++)
        {
            items[i].GetComponent<GuankaGoodsItem>().SetItemValue(dropItem[i]);//奖励
        }
        GoodGrid.Reposition();  
    }

    public object GetItemValue()
    {
        return mapInfo;
    }

//按钮
    void EnterIn()
    {
        
        Debug.Log("进入关卡");
        GuideController handler = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        
        BattleController battleController = (BattleController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE));
        // The battle mode is set before the start request, using the controller's current map id
        // narrowed to ushort.
        battleController.battleMode = BattleMode.GUANKA;
        MusicManager.instance.Play(AudioConfig.UI_BattleBegin, null);
        GuankaAction.GetInstance().ApplyStartBattle((ushort)guankaController.CurrentMapInfo.id);
    }

    void Team()
    {
        Debug.Log("查看队形");
        ShipHousePanel panel = (ShipHousePanel)PanelManager.GetInstance().GetPanel(Config.ShipHouse);
        // The Team state is set only when the ShipHouse panel already exists; otherwise ShowPanel
        // opens it with no state change.
        if (panel != null)
        {
            panel.state = ShipHousePanel.ShipHouseState.Team;
        }
        PanelManager.GetInstance().ShowPanel(Config.ShipHouse, false, false);
    }

    //扫荡一次
    public void CleanOut()
    {
        // The sound plays before the checks, so it is heard even when the sweep is refused.
        MusicManager.instance.Play(AudioConfig.UI_SelletBattle_SaoDang, null);
        VipInfo vipInfo = VipPool.GetVipInfoBytLevel(GameManager.GetInstance().GetPlayer().vipLevel);
        if (vipInfo == null || vipInfo.isSaodang == 0)
        {
            TipManager.GetInstance().ShowTip(50011);
            return;
        }
        // Three stars always sweep, and one or two stars sweep only at vipLevel 6 or above. For
        // example, VIP 5 with 2 stars shows tip 27008.
        if (mapInfo.StarNums == 3)
        {
            guankaController.ApplyMopUp(true);
        }
        else if (mapInfo.StarNums >= 1 && (GameManager.GetInstance().GetPlayer().vipLevel >= 6))
        {
            guankaController.ApplyMopUp(true);
        }
        else
        {
            TipManager.GetInstance().ShowTip(27008);
        }
    }

    //扫荡多次
    public void CleanOutForMany()
    {
        MusicManager.instance.Play(AudioConfig.UI_SelletBattle_SaoDang, null);
        VipInfo vipInfo = VipPool.GetVipInfoBytLevel(GameManager.GetInstance().GetPlayer().vipLevel);
        // Same checks as CleanOut, but using isSaodangTen and ApplyMopUp(false).
        if (vipInfo == null || vipInfo.isSaodangTen == 0)
        {
            TipManager.GetInstance().ShowTip(50012);
            return;
        }
        if (mapInfo.StarNums == 3)
        {
            guankaController.ApplyMopUp(false);
        }
        else if (mapInfo.StarNums >= 1 && (GameManager.GetInstance().GetPlayer().vipLevel >= 6))
        {
            guankaController.ApplyMopUp(false);
        }
        else
        {
            TipManager.GetInstance().ShowTip(27008);
        }
    }


    public void Show()
    {
        if (showAnimaiton)
        {
            showAnimaiton.Play();
        }
    }

    public void ReSetGuankaCount()
    {
        HideRefreshTips();
        // The tips title is hidden before the reset request for the current map id, narrowed to
        // short.
        GuankaAction.GetInstance().ReSetGuankaCount((short)guankaController.CurrentMapInfo.id);
    }


    private GuankaController guankaController
    {
        get
        {
            // Looked up on every access; the as cast yields null if the handler is not a
            // GuankaController.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
    
    public void ShowRefreshTips()
    {
        tipsTitle.SetActive(true);
    }

    public void HideRefreshTips()
    {
        tipsTitle.SetActive(false);
    }
   
}
