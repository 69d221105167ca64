/*
 * The main military rank screen. Init builds one MilitaryRankItem per configured rank through a
 * pool. Refresh reads the controller's militaryRankData to fill orders, exploit, rank name,
 * refresh cost, enemy slots, avoid-war slots and the selected tab, then sets flag so Update ticks
 * the protection countdown. Gold-priced actions (refresh, spy) first go through
 * currencyController.UseCurrency with a callback method name on this gameObject. avoidIndex is
 * shared by CheckAvoidIndex, OnAvoidWar and ShowAvoidBuyTip: 0 means nothing is chosen, and
 * otherwise avoidIndex - 1 selects the AvoidWarData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MilitaryRankPanel : BasePanel
{
    private const int BgCount = 4;//层级背景数量
    private int avoidIndex = 0;//选中的免战索引,0表示不选

    public UILabel labCurrentOrders; //当前战令
    public UILabel labCostOrders; //讨伐消耗战令
    public UILabel labCurrentExploit;
    public UILabel labPrometeFightPower;
    public UILabel labNextRank;
    public UILabel labCurrentRank;
    public UILabel labTime;
    public GameObject disableProtectObj; //我的-被免战倒计时时
    public GameObject avoidWarObj;  //免战界面----免战已失效
    public GameObject homeObj;
    public GameObject checkSignObj;
    public GameObject avoidTips;
    public GameObject jinjiTips;
    public GameObject fightButton;
    public UILabel labJinjiTip;
    public UIGrid rankItemGrid;

    public List<MilitaryPlayerItem> militaryPlayerItemList;
    public List<AvoidWarItem> avoidWarItemList;

    private UIItemListPool MilitaryItemListPool = new UIItemListPool();
    private List<MilitaryRankItem> militaryRankList;
    /// <summary>
    /// Set by Refresh and cleared by Update on expiry, so the countdown is polled only between a
    /// Refresh and the moment it reaches zero.
    /// </summary>
    private bool flag = false;

    public GameObject spyOnTip;
    public UILabel labSpyOnTip;
    public UILabel labSpyOnCost;
    public UILabel labRefreshCost;
    public GameObject avoidBuyObj;
    public UILabel labAvoidBuyCost;
    MilitaryRankController militaryRankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
    }

    RankController rankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController; }
    }

    CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }

    /// <summary>
    /// The int cast truncates, so 0.7 seconds remaining already counts as expired. On expiry, the
    /// disable object replaces the time label and polling stops until the next Refresh.
    /// </summary>
    void Update()
    {
        if (flag)
        {
            if ((int)militaryRankController.protectedTime.currentTime > 0)
            {
                labTime.gameObject.SetActive(true);
                disableProtectObj.SetActive(false);
                labTime.text = TimeManager.TimeToString((int)militaryRankController.protectedTime.currentTime);
            }
            else
            {
                flag = false;
                labTime.gameObject.SetActive(false);
                disableProtectObj.SetActive(true);
            }
        }
    }

    public override IEnumerator Init()
    {
        //军衔列表
        if (avoidIndex == 0)
        {
            checkSignObj.SetActive(false);
        }
        // The pool is rebuilt on each Init with one item per rank info. Refresh(list,
        // "SetItemValue") hands each info to its item's SetItemValue, and the components are then
        // collected for selection marking.
        MilitaryItemListPool = new UIItemListPool();
        List<MilitaryRankInfo> militaryRankInfoList = MilitaryRankPool.GetMilitaryRankInfoList();
        MilitaryItemListPool.Init(Config.MilitaryRankItem, militaryRankInfoList.Count, rankItemGrid.gameObject);
        List<GameObject> gameObjList = MilitaryItemListPool.Refresh(militaryRankInfoList, "SetItemValue");
        militaryRankList = new List<MilitaryRankItem>();
        for (int i = 0; i < gameObjList.Count; i++)
        {
            militaryRankList.Add(gameObjList[i].GetComponent<MilitaryRankItem>());
        }
        
        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();

        MilitaryRankData data = militaryRankController.militaryRankData;
        // Logs and returns, leaving the labels from the previous Refresh in place.
        if (data == null)
        {
            Debug.LogError("--MilitaryRankData is null!");
            return;
        }
        MilitaryRankInfo militaryInfo = MilitaryRankPool.GetMilitaryRankInfo(data.militaryRankType);//军衔信息
        string strNeed = "";//军衔经验显示
        if (militaryInfo != null)
        {
            // A requirement of 0 displays as, for example, "1200/MAX"; otherwise it shows
            // "1200/1500".
            if (militaryInfo.needMilitaryExploit == 0)
            {
                strNeed = "MAX";
            }
            else
            {
                strNeed = militaryInfo.needMilitaryExploit.ToString();
            }
        }

        labCurrentOrders.text = data.currentOrders.ToString();//当前战令
        labCostOrders.text = data.fightCostOrders.ToString();  //讨伐消耗战令       
        labCurrentExploit.text = data.selfExploit.ToString() + "/" + strNeed;//当前军功/军衔所需军功
        labCurrentRank.text = militaryInfo.militaryName;//当前军衔名称

        // The refresh cost uses the selected tab (curMilitaryType), not the player's own rank
        // looked up above.
        MilitaryRankInfo info = MilitaryRankPool.GetMilitaryRankInfo(militaryRankController.curMilitaryType);
        labRefreshCost.text = info.refreshPrice.ToString();//刷新消耗

        List<MilitaryPlayerData> enemyDataList = militaryRankController.GetMilitaryEnemyDataList();
        // Fixed slots: with 5 slots and 3 enemies, slots 1–3 are shown with indices 1, 2, 3 and
        // slots 4–5 are hidden.
        for (int i = 0; i < militaryPlayerItemList.Count; i++)
        {
            if (i < enemyDataList.Count)
            {
                militaryPlayerItemList[i].gameObject.SetActive(true);
                militaryPlayerItemList[i].SetIndex(i + 1);
                militaryPlayerItemList[i].SetItemValue(enemyDataList[i]);
            }
            else
            {
                militaryPlayerItemList[i].gameObject.SetActive(false);
            }
        }


        List<AvoidWarData> avoidWarList = data.GetAvoidWarDataList();
        for (int i = 0; i < avoidWarList.Count; i++)
        {
            avoidWarItemList[i].SetItemValue(avoidWarList[i]);
        }

        //军衔列表
        foreach (MilitaryRankItem item in militaryRankList)
        {
            if (militaryRankController.curMilitaryType == (byte)item.militaryRankType)
            {
                item.SetSelected();
            }
            else
            {
                item.SetUnSelected();
            }
        }

        flag = true;

        // Runs only in the America area: at rank id 2 with the stored key still 0 (the PlayerPrefs
        // default), it sends an SDK event once and then sets the key to 1 so it does not repeat.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            int fristgetmilitary = PlayerPrefs.GetInt("firstgetmilitary");
            if (militaryInfo.id == 2 && fristgetmilitary == 0)
            {
                DraviTraGameSDK.toSendFBEventsList(8, 0);
                PlayerPrefs.SetInt("firstgetmilitary", 1);
            }
        }

    }

    /// <summary>
    /// Ranks 1–9 cycle through 0, 1, 2 and rank 10 maps to 3, matching BgCount 4; for example, 5
    /// gives 1. Any other value gives 0.
    /// </summary>
    public int GetBackgroundIndex()
    {
        switch (militaryRankController.curMilitaryType)
        {
            case 1:
            case 4:
            case 7:
                return 0;
            case 2:
            case 5:
            case 8:
                return 1;
            case 3:
            case 6:
            case 9:
                return 2;
            case 10:
                return 3;
            default:
                return 0;
        }
    }

    public void OnMilitartRanking()
    {

    }

    public void OnChangeEnemyList()
    {
        MilitaryRankInfo info = MilitaryRankPool.GetMilitaryRankInfo(militaryRankController.curMilitaryType);
        // The price comes from the selected tab. When UseCurrency returns true, the new list is
        // requested immediately; the method name "ChangeEnemyList" is also passed in.
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD, info.refreshPrice, this.gameObject, "ChangeEnemyList"))
        {
            ChangeEnemyList();
        }
    }

    public void ChangeEnemyList()
    {
        militaryRankController.ApplyMilitaryRankEnemyList();
    }

    public void OnOpenAvoidWar()
    {
        homeObj.SetActive(false);
        avoidWarObj.SetActive(true);
    }

    public void OnCloseAvoidWar()
    {
        avoidWarObj.SetActive(false);
        homeObj.SetActive(true);
        // Refreshes on return because the avoid-war view may have changed data.
        Refresh();
    }

    public void OnAvoidWar()
    {
        // With protection already active, avoidTips is shown first, and ApplyAvoidWar continues to
        // the buy confirmation. Otherwise, having no selection shows tip 5106, and a selection
        // goes straight to confirmation.
        if (militaryRankController.militaryRankData.protectSecond > 0)
        {
            avoidTips.SetActive(true);
        }
        else
        {
            if (avoidIndex == 0)
            {
                TipManager.GetInstance().ShowTip(5106);
            }
            else
            {
                ShowAvoidBuyTip();
            }
        }
    }

    public void OnConfrimAvoidWar()
    {
        avoidBuyObj.SetActive(false);
        // Sends the 1-based avoidIndex as chosen in CheckAvoidIndex.
        militaryRankController.ApplyAvoidWar(avoidIndex);
    }

    public void OnCloseConfrimAvoidWar()
    {
        avoidBuyObj.SetActive(false);
    }

    public void OnHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.MILITARY_RANK);
    }

    public void ApplyAvoidWar()
    {
        avoidTips.SetActive(false);
        ShowAvoidBuyTip();
    }

    void ShowAvoidBuyTip()
    {
        MilitaryRankData data = militaryRankController.militaryRankData;
        List<AvoidWarData> avoidWarList = data.GetAvoidWarDataList();
        int index = avoidIndex - 1;
        if (index < 0)
        {
            TipManager.GetInstance().ShowTip(5106);
            return;
        }
        // For example, avoidIndex 2 reads avoidWarList[1].costDiamond.
        int money = avoidWarList[avoidIndex - 1].costDiamond;
        labAvoidBuyCost.text = money.ToString();
        avoidBuyObj.SetActive(true);
    }

    public void OnCloseAvoidTip()
    {
        avoidTips.SetActive(false);
    }

    /// <summary>
    /// The tip text is chosen in this order: nextId 0 hides the button and shows string 661;
    /// meeting both level and exploit shows 659 with the button; otherwise a level shortfall takes
    /// precedence (662 with {LEVEL} replaced by "Lv.N"), and then an exploit shortfall (660 with
    /// the gap). For example, needing 1500 with 1200 held shows 300.
    /// </summary>
    public void OnPromoted()
    {
        jinjiTips.gameObject.SetActive(true);

        MilitaryRankInfo curMilitaryRankInfo = MilitaryRankPool.GetMilitaryRankInfo(militaryRankController.militaryRankData.militaryRankType);
        if (curMilitaryRankInfo != null)
        {
            labPrometeFightPower.text = curMilitaryRankInfo.fightPower.ToString();
            // When no next rank is found, the current rank name is shown instead.
            MilitaryRankInfo info = MilitaryRankPool.GetMilitaryRankInfo(curMilitaryRankInfo.nextId);
            if (info != null)
            {
                labNextRank.text = info.militaryName;//下一军衔名称
            }
            else
            {
                labNextRank.text = curMilitaryRankInfo.militaryName;//下一军衔名称（满级）
            }

            if (curMilitaryRankInfo.nextId == 0)
            {
                fightButton.SetActive(false);
                labJinjiTip.text = Config.ConfigString[661];
            }
            else if (GameManager.GetInstance().GetPlayer().level >= curMilitaryRankInfo.needPlayerLv && (militaryRankController.militaryRankData.selfExploit >= curMilitaryRankInfo.needMilitaryExploit))
            {
                labJinjiTip.text = Config.ConfigString[659];
                fightButton.SetActive(true);
            }
            else
            {
                fightButton.SetActive(false);
                if (GameManager.GetInstance().GetPlayer().level < curMilitaryRankInfo.needPlayerLv)
                {
                    string tip = Config.ConfigString[662].Replace("{LEVEL}", "Lv." + curMilitaryRankInfo.needPlayerLv);
                    labJinjiTip.text = tip;
                }
                else
                {
                    string tip = Config.ConfigString[660].Replace("{EXPLOIT}", (curMilitaryRankInfo.needMilitaryExploit - militaryRankController.militaryRankData.selfExploit).ToString());
                    labJinjiTip.text = tip;
                }

            }
        }
        else
        {
            Debug.LogError("--MilitaryRankInfo is null !!!");
        }
    }

    public void OnPromoteFight()
    {
        militaryRankController.ApplyPromoteFight();
    }

    public void OnClosePromoteTip()
    {
        jinjiTips.SetActive(false);
    }

    public void OnSelectRank()
    {
        foreach (MilitaryRankItem item in militaryRankList)
        {
            if (militaryRankController.curMilitaryType == (byte)item.militaryRankType)
            {
                item.SetSelected();
            }
            else
            {
                item.SetUnSelected();
            }
        }

        militaryRankController.ApplyMilitaryRankEnemyList();
    }

    public void OnClosePanel()
    {
        PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel, false, false);
    }

    public void OnShowMilitaryRanking()
    {
        GameManager.GetInstance().StartCoroutine(ShowMilitaryRankingEnumerator());
    }

    public IEnumerator ShowMilitaryRankingEnumerator()
    {
        // Runs on GameManager, so it continues regardless of this panel's state. It waits for
        // panel creation, then sets curRankType before ShowPanel so the rank panel opens on the
        // military ranking.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.RankPanel, false));
        RankPanel rankPanel = (RankPanel)PanelManager.GetInstance().GetPanel(Config.RankPanel);
        rankPanel.curRankType = RankType.MilitaryRank;
        PanelManager.GetInstance().ShowPanel(Config.RankPanel, true, false);
    }

    /// <summary>
    /// 免战界面使用
    /// </summary>
    /// <param name="index"></param>
    public void CheckAvoidIndex(int index, GameObject obj)
    {
        // Reparents the check sign under the chosen item and resets its local position and scale
        // so it sits on that item.
        checkSignObj.SetActive(true);
        avoidIndex = index;
        checkSignObj.transform.parent = obj.transform;
        checkSignObj.transform.localPosition = Vector3.zero;
        checkSignObj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Uses iTween to shake this panel in local space for 0.2 seconds, 5 units on x and 10 on y,
    /// without looping.
    /// </summary>
    public void ShakeWindow()
    {
        float time = 0.2f;
        Vector3 amount = new Vector3(5, 10, 0);
        bool islocal = true;
        float delay = 0.0f;
        Hashtable ht = new Hashtable();
        ht.Add("amount", amount);
        ht.Add("time", time);
        ht.Add("islocal", islocal);
        ht.Add("loopType", "none");
        ht.Add("delay", delay);
        iTween.ShakePosition(gameObject, ht);
    }

    public void ShowSpyOnTip()
    {
        spyOnTip.SetActive(true);
        // The price comes from the selected tab, while the name and rank come from
        // selectPlayerData, which must already be set.
        MilitaryRankInfo info = MilitaryRankPool.GetMilitaryRankInfo(militaryRankController.curMilitaryType);
        labSpyOnCost.text = info.searchPrice.ToString();

        string tip = Config.ConfigString[2058].Replace("{MilitaryRank}", militaryRankController.selectPlayerData.militaryRankInfo.militaryName);
        labSpyOnTip.text = tip.Replace("{PlayerName}", militaryRankController.selectPlayerData.playerName);
    }

    public void OnCloseSpyOnTip()
    {
        spyOnTip.SetActive(false);
    }

    public void OnSpyOn()
    {
        // The tip closes first. NPC targets then do nothing further and are not charged.
        spyOnTip.SetActive(false);
        //玩家可以点击，NPC不能点击
        if (militaryRankController.selectPlayerData.IsPlayer)
        {
            MilitaryRankInfo info = MilitaryRankPool.GetMilitaryRankInfo(militaryRankController.curMilitaryType);
            if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD, info.searchPrice, this.gameObject, "SpyOn"))
            {
                SpyOn();
            }
        }
    }

    public void SpyOn()
    {
        // CheckPlayerId is set before the check request, then a resource request for the same
        // player and rank follows.
        rankController.CheckPlayerId = militaryRankController.selectPlayerData.playerId;
        RankAction.GetInstance().ApplyCheckPlayer(2, militaryRankController.selectPlayerData.playerId);
        militaryRankController.ApplyPlayerResource(militaryRankController.selectPlayerData.playerId, militaryRankController.selectPlayerData.militaryRank);
    }
}
