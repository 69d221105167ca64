/*
 * Opens the game's popups, floating messages and scrolling banners. Each Show method loads a
 * prefab through ResManager.LoadExist, adds it as a child of floatTipTable or panelObj with
 * NGUITools.AddChild, usually places it above earlier popups through SetPanelDepth, and passes it
 * its data. Two queues are drained over time: entries in currencyList (reached through
 * GetCurrencyList) become bubbles shown by ShowAddCurrencyTip, and strings in RollList become
 * scrolling items shown one at a time by ShowRoll. Update starts each drain as a coroutine on
 * GameManager, and the flags isShowCurrencyTip and IsRolling stop a second drain from starting
 * while one is running. GetInstance returns null until Awake has stored the instance.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// tip消息提示
/// </summary>
public class TipManager : MonoBehaviour
{
    /// <summary>
    /// 提示面板
    /// </summary>
    public GameObject panelObj;
    /// <summary>
    /// 弹出面板挂载父物体
    /// </summary>
    public GameObject baseWindow;


    private ushort float_tip_index = 0;

    /// <summary>
    /// 静态唯一类
    /// </summary>
    static TipManager instance;

    /// <summary>
    /// 自动提示table
    /// </summary>
    public UITable floatTipTable;
    /// <summary>
    /// 暂时测试
    /// </summary>
    public bool testMode = false;

    /// <summary>
    /// Holds the one StaticTip object that ShowStaticTip creates on its first call. Later calls
    /// reactivate and refill this object instead of creating another.
    /// </summary>
    public GameObject staticTipInstance;

    /// <summary>
    /// Countdown in seconds, used only while testMode is set. Update subtracts the frame time from
    /// it. Once it is below zero, every later frame calls ShowTip with code 0, because nothing in
    /// this class raises it again.
    /// </summary>
    public float t = 4.0f;
    public string str = "aabbcc";

    /// <summary>
    /// float动画类型
    /// </summary>
    ushort floatIndex = 0xFFFF;

    /// <summary>
    /// 资源提示
    /// </summary>
    public GameObject militaryResourceObj;

    /// <summary>
    /// 滚屏判断
    /// </summary>
    bool IsRolling = false;
    /// <summary>
    /// 跑马灯列表
    /// </summary>
    public List<string> RollList = new List<string>();

    //获得item后的显示
    List<System.Object> currencyList = new List<System.Object>();   //货币的奖励
    /// <summary>
    /// Is true while a ShowAddCurrencyTip coroutine is draining currencyList. Update checks it so
    /// that only one drain runs at a time, and the coroutine clears it when the list is empty.
    /// </summary>
    bool isShowCurrencyTip = false;  //货币奖励的提醒
    /// <summary>
    /// The last NGUI panel depth handed out. SetPanelDepth increments it before assigning, so the
    /// first panel gets 52, then 53, and so on. The counter only grows; several Show methods also
    /// add 1, 2 or 3 after their own panel.
    /// </summary>
    private int currentDepth = 51;
 
    /// <summary>
    /// Registers this component as the shared instance. If a second TipManager wakes, it replaces
    /// the first in GetInstance.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Looked up again on every access through the player's handler table. The direct cast throws
    /// if the stored handler is another type; peakarenaController below uses 'as', which yields
    /// null instead.
    /// </summary>
    private CurrencyController currencyController
    {
        get { return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY); }
    }

    private PeakArenaController peakarenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController; }
    }

    // Update is called once per frame
    void Update()
    {

        // Automatic repeat of tip code 0 for checking tip display; it is controlled by the public
        // testMode and t fields.
        if (testMode)
        {
            t -= Time.deltaTime;
            if (t < 0)
            {
                ShowTip(0);
            }
        }

        //显示添加货币的提示
        if (!isShowCurrencyTip && currencyList.Count > 0)
        {
            // The flag is set before the coroutine starts, so the next frame's Update cannot start
            // a second drain over the same list.
            isShowCurrencyTip = true;
            // The coroutine is hosted by GameManager, so its lifetime depends on that object
            // rather than on this component.
            GameManager.GetInstance().StartCoroutine(ShowAddCurrencyTip());
        }

        // The currency check above runs before this early return, so an active banner roll never
        // delays the reward bubbles.
        if (IsRolling)
        {
            return;
        }
        else
        {
            if (RollList.Count > 0)
            {
                //开始滚屏
                IsRolling = true;
                // IsRolling was set just above and stays true until ShowRoll has emptied RollList.
                // Strings added to RollList meanwhile are shown by the same coroutine.
                GameManager.GetInstance().StartCoroutine(ShowRoll());
            }
        }
    }

    /// <summary>
    /// Returns the live list, not a copy. Callers queue Currency, BackpackData or string entries by
    /// adding to it, and Update starts showing them on the next frame.
    /// </summary>
    public List<System.Object> GetCurrencyList()
    {
        return currencyList;
    }

    /// <summary>
    /// Takes the configured entry from TipPool when one exists. Otherwise it builds a placeholder
    /// of type 0, so ShowTip still shows it as a floating tip; its text is config string 1244
    /// followed by " Code " and the number, e.g. code 17 ends in " Code 17".
    /// </summary>
    public TipInfo GetTipInfo(ushort code)
    {
        TipInfo info = TipPool.GetTipInfo(code);//默认配置
        if (info == null)
        {
            info = new TipInfo();
            info.code = code;
            info.type = 0;
            info.tittle = "tittle";
            info.description = Config.ConfigString[1244] + " Code " + code;
            info.icon = "icon";
            info.aButtonText = "aButtonText";
            info.bButtonText = "bButtonText";
        }
        return info;
    }
    //Debug提示
    public FloatTip DeBugShowFloatTip(string contents)
    {
        // On the iPhone player this returns null and neither logs nor shows anything, so callers
        // must allow for a null result.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return null;
        }
        else
        {
            Debug.Log(contents);
            return ShowFloatTip(contents);
        }
        
    }
    /// <param name="contents">Contents.</param>
    public FloatIconTip ShowFloatIconTip(string contents, System.Object obj)
    {
        // Unlike ShowFloatTip, this always creates a new tip, even when an identical text is
        // already on screen.
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FloatIconTip) as GameObject;
        GameObject obj7 = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(obj7);
        // Appends the counter as six digits, e.g. 65535 becomes "065535" and the next tip gets
        // "065534". Each later tip's name therefore sorts before the earlier ones. The ushort
        // wraps from 0 back to 65535.
        obj7.name += floatIndex.ToString("D6");
        floatIndex--;

        FloatIconTip tip = obj7.GetComponent<FloatIconTip>();
        tip.SetContents(contents);
        tip.SetIcon(obj);
        return tip;
    }

    /// <param name="contents">Contents.</param>
    public FloatTip ShowFloatTip(string contents)
    {
        // Removes duplicates. If an active FloatTip under the table already shows exactly this
        // text, that tip is returned and nothing new is created, so repeated messages do not
        // stack.
        FloatTip tipTemp = GetFloatTip(contents);
        if (tipTemp == null)
        {
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FloatTip) as GameObject;
            GameObject obj7 = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(obj7);
            obj7.name += floatIndex.ToString("D6");
            floatIndex--;

            FloatTip tip = obj7.GetComponent<FloatTip>();
            tip.SetContents(contents);
            return tip;
        }
        else
        {
            return tipTemp;
        }
    }

    /// <summary>
    /// The callback object and method name are passed to the popup, which decides when to call
    /// them.
    /// </summary>
    public void ShowCurrencyToDimTip(List<Currency> list, GameObject tBackObj, string tBackFunctionName)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CurrencyToDimTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<CurrencyToDimTip>().SetCurrencyTip(list, tBackObj, tBackFunctionName);
    }

    public void ShowItemToDiamondTip(int itemId, int needDiamonNum, GameObject tBackObj, string tBackFunctionName)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ItemToDiamondTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<ItemToDiamondTip>().SetTip(itemId, needDiamonNum, tBackObj, tBackFunctionName);
    }
    /// <summary>
    /// This string overload shows the TipsShowString prefab; the int overload below loads a
    /// different prefab, TipPayChoose.
    /// </summary>
    public void ShowStringTip(string str)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsShowString) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<TipsShowString>().SetValue(str);
    }
    public void ShowStringTip(int index)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipPayChoose) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<TipPaychoose>().SetVaule(index);
    }

    public void ShowGetTsInfoTip(Currency mtCurrency)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipGetTsInfoChoose) as GameObject;
        
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<TipGetTsObjInfoItem>().SetVaule(mtCurrency);
    }
    /// <summary>
    /// 显示知识产权tips
    /// </summary>
    public void ShowUsedTerms()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipUserTerms) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        // After SetPanelDepth gave this panel depth n+1, the counter jumps to n+4. The next popup
        // therefore gets n+5, and this class never assigns depths n+2 to n+4.
        currentDepth += 3;
        tObj.GetComponent<TipUserTerms>().SetVaule();
    }
    /// <summary>
    /// No SetPanelDepth call here, so the rule panel keeps the depth set in its prefab. It also
    /// starts an AccountControl coroutine with the values 120 and "SHOW_RULE".
    /// </summary>
    public void ShowRuleTips()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.RuleItem) as GameObject;
        NGUITools.AddChild(floatTipTable.gameObject, res);
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(120, "SHOW_RULE"));
    }

    public void ShowUseDimTip(int useDimNum)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.UseDimTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        currentDepth += 3;
        tObj.GetComponent<UseDimTip>().SetVaule(useDimNum);
    }
    /// <summary>
    /// 显示提示框Message
    /// </summary>
    public void ShowDraviTraBdingTips(string contents)
    {

        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.DraviTraBdingItem) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        currentDepth += 3;
        tObj.GetComponent<DraviTraTips>().SetContents(contents);
    }
    /// <summary>
    /// 显示提示框Message
    /// </summary>
    public void ShowRussBdingTips()
    {
     
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.RussBdingItem) as GameObject;
            GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(tObj);
            currentDepth+=3;
            tObj.GetComponent<RussBdingTip>().SetValue();
    }
    /// <summary>
    /// Asks the currency controller for the diamond cost of the remaining time.
    /// </summary>
    public void ShowTimeToDimTip(MyTime myTime, GameObject tBackObj, string tBackFunctionName, string SpeedUpCardParameters)
    {
        int needDiamondNum = currencyController.CostNeedDiamond(myTime.currentTime);
        // A positive cost opens the confirmation popup, which receives the callback. A cost of
        // zero or less skips the popup: UseCurrency is called with that amount, and if it returns
        // true, the callback is sent at once through SendMessage on tBackObj.
        if (needDiamondNum > 0)
        {
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TimeToDimTip) as GameObject;
            GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(tObj);
            // The extra increment leaves depth n+2 unused above this popup's n+1.
            currentDepth++;
            tObj.GetComponent<TimeToDimTip>().SetTimeTip(myTime, tBackObj, tBackFunctionName, SpeedUpCardParameters);
        }
        else
        {
            if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, needDiamondNum))
            {
                if (tBackObj != null)
                {
                    tBackObj.SendMessage(tBackFunctionName);
                }
            }
        }
    }
    public void ShowCurrencyTip(Currency.CURRENCY_TYPE currencyType)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CurrencyTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<CurrencyTip>().SetCurrencyTip(currencyType);
    }
    public void ShowAddCaptain(Officer captain, bool isRecruit = false)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AddCaptainTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        // The sound starts before the popup is filled, when the prefab is added.
        MusicManager.instance.Play(AudioConfig.UI_GetCaptainOrSailor_Item);
        tObj.GetComponent<AddCaptainTip>().SetCaptain(captain, isRecruit);
    }


    public void ShowAddCaptainPieceTip(OfficerInfo captainInfo, BackpackInfo info, byte count)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AddCaptainPieceTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        MusicManager.instance.Play(AudioConfig.turnTen);
        tObj.GetComponent<AddCaptainPieceTip>().Refresh(captainInfo, info, count);
    }

    public void ShowAddSailorTip(SailorData sailor)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AddSailorTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        MusicManager.instance.Play(AudioConfig.UI_GetCaptainOrSailor_Item);
        tObj.GetComponent<AddSailorTip>().SetSailor(sailor);
    }

    public void ShowAddItemTip(List<RewardData> data)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AddItemTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<AddItemTip>().SetDataList(data);
    }
    /// <summary>
    /// 显示通过副本获取战舰的提示
    /// </summary>
    /// <param name="ship"></param>
    public void ShowAddShipTip(AbsWarship ship)
    {
        MusicManager.instance.Play(AudioConfig.getship);
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AddShipTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<AddShipTip>().SetShip(ship);
    }

    /// <summary>
    /// 显示抓捕获得船
    /// </summary>
    /// <param name="ship"></param>
    public void ShowAddCatchShipTip(AbsWarship ship)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AddCatchShipTip) as GameObject;//AddCatchShipTip
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<AddCatchShipTip>().SetShip(ship);
    }

    public void ShowGoodsDetailTip(int id)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.GoodsDetailTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<GoodsDetailTip>().SetGoods(id);
    }

    public void ShowKillBoss()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsKillBossItem) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<TipsKillBossItem>().SetItem();
    }


    /// <summary>
    /// Chooses the detail popup by the runtime type of obj, testing in the order written. A null
    /// obj, a SailorInfo, or any type not listed shows nothing.
    /// </summary>
    public void ShowAllGoodsDetailTip(System.Object obj)
    {
        if (obj is WarshipInfo)
        {
            WarshipInfo wi = (WarshipInfo)obj;
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.GoodsDetailShipTip) as GameObject;
            GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(tObj);
            tObj.GetComponent<GoodsDetailShipTip>().Show(wi);
        }
        else if (obj is OfficerInfo)
        {
            OfficerInfo info = (OfficerInfo)obj;
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CaptainTip) as GameObject;
            GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(tObj);
            tObj.GetComponent<CaptainTip>().Show(info);
        }
        else if (obj is SailorInfo)
        {
        }
        else if (obj is BackpackInfo || obj is MallGoodsInfo)
        {
            // BackpackInfo and MallGoodsInfo entries are both read here through BackpackInfo.
            BackpackInfo info = (BackpackInfo)obj;
            //如果是战舰装备
            if (info.typeId == PropType.WARSHIP_EQUIPMENT)
            {
                EquipmentController equipmentController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.EQUIPMENT) as EquipmentController;
                equipmentController.ShowShopEquipmentDetail((WarshipEquipInfo)obj);
            }
            else
            {
                GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AllGoodsDetailTip) as GameObject;
                GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
                SetPanelDepth(tObj);
                tObj.GetComponent<AllGoodsDetailTip>().SetGoods(obj);
            }
        }
        else if (obj is SpellInfo)
        {
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.SpellInfoTip) as GameObject;
            GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(tObj);
            tObj.GetComponent<AwakenSpellInfoTip>().DisplayInfo((SpellInfo)obj);
        }
    }

    public void ShowCheckPlayerShip(List<AbsWarship> list, List<MedalInfo> medalInfoList)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CheckPlayerTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<CheckPlayerTip>().SetValue(list, medalInfoList);
    }

    public void ShowCheckFleetTeam(List<MedalInfo> medalInfoList)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CheckFleetTeam) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<CheckFleetTeam>().SetValue(medalInfoList);
    }

    /// <summary>
    /// 军港临时资源玩家展示
    /// </summary>
    /// <param name="list"></param>
    public void ShowMilitaryPlayerResourceTip(List<Currency> list)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.MilitaryPlayerResourceTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        // Keeps the newest panel in the public field, so other code can reach the current resource
        // panel. Each call overwrites it.
        militaryResourceObj = tObj;
        tObj.GetComponent<MilitaryPlayerResourceTip>().SetContext(list);
    }

    /// <summary>
    /// Sends the captain and sailors to whichever inspection panel is in use. If the peak arena
    /// ranking is active, that is CheckFleetTeam (opened by ShowCheckFleetTeam); otherwise it is
    /// CheckPlayerTip (opened by ShowCheckPlayerShip). If that panel's instance is null, nothing
    /// happens.
    /// </summary>
    public void ShowCheckPlayerCaptianorSailor(Officer captian, List<SailorData> list)
    {
        if (peakarenaController.isArenaRanking)
        {
            if (CheckFleetTeam.GetInstance() != null)
            {
                CheckFleetTeam.GetInstance().CheckCapAndSailor(captian, list);
            }
        }
        else
        {
            if (CheckPlayerTip.GetInstance() != null)
            {
                CheckPlayerTip.GetInstance().CheckCapAndSailor(captian, list);
            }
        }
    }

    public void ShowFinishMissionTip()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsFinishMissionItem) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }


    /// <summary>
    /// Only the first call creates the object and gives it a depth. Later calls only reactivate it,
    /// so it keeps its first depth even if newer popups have raised currentDepth since.
    /// </summary>
    private StaticTip ShowStaticTip(string tittle, string tipDescription, string icon, string aLabel, string bLabel, System.Object target, string methodName, int[] paras)
    {
        if (staticTipInstance == null)
        {
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.StaticTip) as GameObject;
            GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(tObj);
            staticTipInstance = tObj;
        }
        else
        {
            NGUITools.SetActive(staticTipInstance, true);
        }

        // Every field is overwritten on each call, so no text, target or parameters remain from an
        // earlier use of the shared object.
        StaticTip tip = staticTipInstance.GetComponent<StaticTip>();
        tip.tittle = tittle;
        tip.descriptionString = tipDescription;
        tip.iconName = icon;
        tip.aString = aLabel;
        tip.bString = bLabel;
        tip.target = target;
        tip.methodName = methodName;
        tip.paras = paras;

        return tip;
    }

    public void ShowGoDirectTip(string str,System.Object obj,object spc = null)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.GoDirectTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<GoDirectTip>().SetValue(str,obj,spc);
    }

    public void ShowBuildingQueue()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsBuildingMax) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<TipsBuildingMax>().Refresh();
    }

    public void ShowOutPutDetail()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsShowOutPut) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<TipsShowOutPut>().Refresh();
    }

    /// <summary>
    /// 滚屏
    /// </summary>
    /// <returns>The roll.</returns>
    public IEnumerator ShowRoll()
    {
        // Always shows the head of RollList and removes it only after its item is gone, so the
        // string stays queued while it is on screen.
        while (RollList.Count > 0)
        {
            GameObject goPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.RollTextItem) as GameObject;
            // Parented under floatTipTable like the other tips, and given a fresh depth above
            // earlier popups.
            GameObject go = NGUITools.AddChild(floatTipTable.gameObject, goPrb);
            SetPanelDepth(go);

            go.GetComponent<RollTextItem>().SetWord(RollList[0]);
            // Stored in a field so that the wait loop below can watch it.
            RollObj = go;

            // Waits one frame at a time until the item is destroyed. Unity's GameObject equality
            // treats a destroyed object as equal to null.
            while (RollObj != null)
            {
                yield return null;
            }

            // The count is checked again because RollList is public and may have been emptied
            // while the item was shown.
            if (RollList.Count > 0)
            {
                RollList.RemoveAt(0);
            }
        }
        // Clearing the flag lets Update start a new roll once more strings arrive.
        IsRolling = false;
    }

    /// <summary>
    /// The scrolling item currently on screen, or null between items.
    /// </summary>
    GameObject RollObj;

    //添加CurrencyTip进行显示
    public IEnumerator ShowAddCurrencyTip()
    {
        Debug.Log("currencyList.Count: " + currencyList.Count);
        // Handles the head entry on each pass. Entries that are skipped are removed at once with
        // no pause; shown ones stay on screen for 0.5 seconds and are then removed. Example: [a
        // Currency of another type, "hi"] drops the first at once, shows "hi", waits 0.5 seconds,
        // removes it, and then clears the flag.
        while (currencyList.Count > 0)
        {
            // A null entry matches none of these type tests, so it only goes through the 0.5
            // second wait and the removal below.
            if (currencyList[0] is Currency)
            {
                Currency curency = (Currency)currencyList[0];

                // If there is no player yet, the state stays Close, so every Currency entry is
                // dropped.
                FunctionShieldState state = FunctionShieldState.Close;
                if (GameManager.GetInstance().GetPlayer() != null)
                {
                    //诸侯精魄
                    state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShipSoul);
                }
                // A Currency entry is shown only when the ShipSoul function is open and its type
                // is SailorSoul; its own context text becomes the bubble.
                if (state == FunctionShieldState.Open)
                {
                    //诸侯精魄
                    if (curency != null && curency.type == Currency.CURRENCY_TYPE.SailorSoul)
                    {
                        ShowPaopaoTip(curency.context);
                    }
                    else
                    {
                        // 'continue' skips the wait and the removal at the bottom, so this removal
                        // is the only one for the entry.
                        currencyList.RemoveAt(0);
                        continue;
                    }
                }
                else
                {
                    currencyList.RemoveAt(0);
                    continue;
                }
            }
            else if (currencyList[0] is BackpackData)
            {
                BackpackData data = (BackpackData)currencyList[0];
                if (data != null)
                {
                    // Joins config string 193, the item name and the count, e.g. a name "Rope" and
                    // num 3 give config string 193 followed by " Rope*3".
                    ShowPaopaoTip(Config.ConfigString[193] + " " + data.GetInfo().name + "*" + data.num);
                }
                else
                {
                    currencyList.RemoveAt(0);
                }
            }
            else if (currencyList[0] is string)
            {
                string data = (string)currencyList[0];
                if (data != null)
                {
                    ShowPaopaoTip(data);
                }
                else
                {
                    currencyList.RemoveAt(0);
                }
            }
            

            // Gives each bubble half a second before the next entry is handled.
            yield return new WaitForSeconds(0.5f);
            // The count is checked again because the list is handed out through GetCurrencyList
            // and may have been cleared during the wait.
            if (currencyList.Count > 0)
            {
                currencyList.RemoveAt(0);
            }
        }
        // Clearing the flag lets Update start a new drain for entries added later.
        isShowCurrencyTip = false;
    }

    /// <summary>
    /// Bubbles get no SetPanelDepth, so they keep the prefab's depth. They use the same descending
    /// name suffix as the floating tips.
    /// </summary>
    public PaopaoTip ShowPaopaoTip(string context)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.PaopaoTip) as GameObject;
        // Each call overwrites currencyTipObj, so it always refers to the newest bubble.
        currencyTipObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        currencyTipObj.name += floatIndex.ToString("D6");
        floatIndex--;

        PaopaoTip tip = currencyTipObj.GetComponent<PaopaoTip>();
        tip.SetContents(context, 0);
        return tip;
    }

    /// <summary>
    /// The bubble created most recently by ShowPaopaoTip.
    /// </summary>
    GameObject currencyTipObj;
    public void ShowPayTip(string desStr, int gemNum)
    {
        // Only one pay popup exists at a time; if one is open, its contents are replaced instead
        // of opening another.
        if (TipPay.GetInstance() == null)
        {
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.PayTip) as GameObject;
            GameObject obj7 = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(obj7);
            obj7.name += floatIndex.ToString("D6");
            floatIndex--;

            TipPay tip = obj7.GetComponent<TipPay>();
            tip.SetContents(desStr, gemNum);
        }
        else
        {
            TipPay.GetInstance().SetContents(desStr, gemNum);
        }
    }

    public void ShowRechargeTip()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.RechargeTip) as GameObject;
        GameObject obj7 = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(obj7);
    }

    public void ShowPlayerLevelUp()
    {
        // The "levelUp" marker goes to AccountControl before the popup is built.
        AccountControl.GetInstance().SetExtData("levelUp");

        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipPlayerLevelUp) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<TipPlayerLevelUp>().Show();
    }
    public void ShowReconnectionTip()
    {
        // Opens only when no reconnection popup is flagged and a player exists. Setting the static
        // flag here stops later calls from adding more copies while it stays set.
        if (!ReconnectionTip.isShow)
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ReconnectionTip) as GameObject;
                GameObject obj7 = NGUITools.AddChild(floatTipTable.gameObject, res);
                SetPanelDepth(obj7);
                ReconnectionTip.isShow = true;
            }
        }
    }

    public void ShowNoReconnectionTip(uint accountId = 0, string mess = "")
    {
        // Unlike ShowReconnectionTip, this needs no player, so it can appear before login. The
        // static flag likewise limits it to one copy while set.
        if (!NoReconnectionTip.isShow)
        {
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.NoReconnectionTip) as GameObject;
            GameObject obj7 = NGUITools.AddChild(floatTipTable.gameObject, res);
            SetPanelDepth(obj7);
            obj7.GetComponent<NoReconnectionTip>().SetState(accountId, mess);
            NoReconnectionTip.isShow = true;
        }
    }

    /// <summary>
    /// 弹出升级的对话框提示
    /// </summary>
    public void ShowUpdateTip(string url, string info)
    { 
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.UpdateTip) as GameObject;
        // Update, test-over and version-error popups go under panelObj rather than floatTipTable,
        // with the usual depth.
        GameObject obj7 = NGUITools.AddChild(panelObj.transform.gameObject, res);
        SetPanelDepth(obj7);
        obj7.GetComponent<TipUpdate>().SetUrl(url, info);
    }

	/// <summary>
	/// 弹出测试结束的对话框提示
	/// </summary>
	public void ShowTestOverTip(string url)
	{ 
		GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TestOverTip) as GameObject;
		GameObject obj7 = NGUITools.AddChild(panelObj.transform.gameObject, res);
		SetPanelDepth(obj7);
		obj7.GetComponent<TestOverTip>().SetUrl(url);
	}

    public void ShowVersionErrorTip(string info)
    { 
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.VersionErrorTip) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj.transform.gameObject, res);
        SetPanelDepth(obj7);
        obj7.GetComponent<VersionErrorTip>().SetInfo(info);
    }
    /// <param name="code">Code.</param>
    /// <param name="paras">Paras.</param>
    /// <param name="target">Target.</param>
    /// <param name="methodName">Method name.</param>
    /// <param name="callBackParas">Call back paras.</param>
    public void ShowTip(ushort code, string[] paras = null, System.Object target = null, string methodName = null, int[] callBackParas = null)
    {
        // Logs the code first, so even types that show nothing leave a trace in the log.
        Debug.Log("ShowTip: " + code);

        TipInfo info = GetTipInfo(code);

        // Wildcards are replaced only when at least one parameter is given; null or empty arrays
        // leave the description as it is.
        if (paras != null && paras.Length > 0)
        {
            info.ReplaceWildcard(paras);
        }

        // Only type 0 produces output, as a floating tip (with duplicates removed by
        // ShowFloatTip). Type 1 and any other type show nothing.
        switch (info.type)
        {
            case 0://有时效性提示
                ShowFloatTip(info.description);
                break;
            case 1://已经被废弃
                break;

        }
    }

    public void ShowSurpassRankingTip(int rankingNum, int surpassPlayerNum)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.SurpassRankingTip) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        // SetPanelDepth still advances the counter, but the next lines replace that depth with a
        // fixed 61, so this popup does not move up with later ones.
        SetPanelDepth(obj7);
        UIPanel tempPanel = obj7.GetComponent<UIPanel>();
        tempPanel.depth = 61;
        obj7.GetComponent<SurpassRankingTip>().SetContents(rankingNum, surpassPlayerNum);
    }
    public void ShowFightPowerRankingTip(int ranking, int fightPower, ushort surpass)
    {
        // No depth is assigned here; the prefab's own depth applies. This manager's GameObject is
        // passed to the popup.
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FightPowerRankingTip) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        obj7.GetComponent<FightPowerRankingTip>().SetContents(ranking, fightPower, surpass, this.gameObject);
    }

    public void ShowFireCaptainItem()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FireCaptainItem) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        SetPanelDepth(obj7);
        obj7.GetComponent<FireCaptainItem>().Refresh();
    }

    public void ShowAddItem(List<RewardData> dataList)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsAddItem) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        SetPanelDepth(obj7);
        obj7.GetComponent<TipsAddItem>().SetItem(dataList);
    }

    public void ShowCatchCapOrSailor(RewardData data)
    {

        MusicManager.instance.Play(AudioConfig.UI_Award_BT);

        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CatchCapOrSailorTip) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        SetPanelDepth(obj7);
        UIPanel tempPanel = obj7.GetComponent<UIPanel>();
        // Fixed depth 63 replaces the depth just assigned, though the counter keeps its advanced
        // value.
        tempPanel.depth =63;
        obj7.GetComponent<CatchCapOrSailorTip>().SetItem(data);
    }

    public void ShowFireCaptainResultItem(IList list)
    {
        MusicManager.instance.Play(AudioConfig.UI_CloseResousePanel);

        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FireCaptainResultItem) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        SetPanelDepth(obj7);
        // Adds one more to the counter after the panel's own depth, leaving one depth unused above
        // it.
        currentDepth++;
        obj7.GetComponent<FireCaptainResultItem>().Refresh(list);
    }

    public void ShowAnnounceTip(List<Announce> announceList)
    {
        // Reuses an open announcement popup by calling Show on it again. Only a new popup advances
        // the depth counter.
        if (AnnounceTip.GetInstance() == null)
        {
            GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AnnounceTip) as GameObject;
            GameObject obj7 = NGUITools.AddChild(panelObj, res);
            SetPanelDepth(obj7);
            currentDepth++;
            obj7.GetComponent<AnnounceTip>().Show(announceList);
        }
        else 
        {
            AnnounceTip.GetInstance().Show(announceList);
        }
    }

    public void ShowMainAnnounceTip(List<MainAnnounce> announceList)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipGetAnnounce) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        SetPanelDepth(obj7);
        currentDepth++;
        obj7.GetComponent<TipGetAnnounce>().Show(announceList);
    }

    public void ShowServerBusyTip()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ServerBusyTip) as GameObject;
        GameObject obj7 = NGUITools.AddChild(panelObj, res);
        SetPanelDepth(obj7);
        // The extra step leaves depth n+2 unused above the busy popup at n+1.
        currentDepth++;
    }


    /// <summary>
    /// 扫荡完成
    /// </summary>
    public void ShowTipsCleanOut()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsFinishCleanOut) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }


    //水手暴击等级提升
    public void ShowSailorLvUp(bool IsCrit, int lv)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsSailorLvUp) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        // The value is set before the depth; SetPanelDepth only touches the root UIPanel.
        tObj.GetComponent<TipsSailorLvUp>().SetItemValue(IsCrit, lv);
        SetPanelDepth(tObj);
    }


    public void ShowHelpTip(GameHelpType type)
    {
        // Help popups get no SetPanelDepth, so they keep the depth set in the prefab.
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.GameHelpTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<GameHelpTip>().ShowHelp(type, true);
    }

    public void ShowPromotionSucessTip()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.PromotionSucessTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    public void ShowComposeSucessTip()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ComposeSucessTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    /// <summary>
    /// 显示升级技能菜单
    /// </summary>
    public void ShowOpenSkillTip(Officer captain, int index)
    {
        // No depth is assigned here; the skill popup keeps the depth set in its prefab.
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.OpenSkillTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<OpenSkillTip>().ShowOpenSkillTip(captain, index);
    }

    public void ShowExitFight()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ExitFightTips) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }
    public void ShowPauseFight()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.PauseFightTips) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    /// <summary>
    /// Searches only active FloatTip components under the table, because GetComponentsInChildren
    /// without includeInactive skips inactive ones. It returns the first exact, case-sensitive
    /// match in hierarchy order. Tips with null or empty contents never match, and the result is
    /// null when nothing matches.
    /// </summary>
    public FloatTip GetFloatTip(string str)
    {
        FloatTip[] tipArr = floatTipTable.GetComponentsInChildren<FloatTip>();
        if (tipArr != null)
        {
            for (int i = 0; i < tipArr.Length; i++)
            {
                if (!string.IsNullOrEmpty(tipArr[i].contents) && tipArr[i].contents.Equals(str))
                {
                    return tipArr[i];
                }
            }
        }
        return null;
    }
    public void ShowSellAndUsePropTip(bool isSell, bool isHideLine = false, int targetId = 0)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ShowSellAndUsePropTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        // SellItem takes targetId before isHideLine, so the order differs from this method's
        // parameters.
        tObj.GetComponent<SellItem>().ShowSellAndUsePropTip(isSell, targetId, isHideLine);
        SetPanelDepth(tObj);
    }

    public void ShowShopGoodsPayItemTip(bool isSell, bool isHideLine = false)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ShopGoodsPayItemTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<ShopGoodsPayItem>().ShowSellAndUsePropTip(isSell, isHideLine);
        SetPanelDepth(tObj);
    }

    /// <summary>
    /// 显示晋升弹板
    /// </summary>
    public void ShowCaptainPromoteRankTip(Officer captain, Officer oldCaptain)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.PromotionRankSucessTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<PromotionRankSucessTip>().Refresh(captain, oldCaptain);
        SetPanelDepth(tObj);
    }

    /// <summary>
    /// 战神血清
    /// </summary>
    /// <param name="item"></param>
    public void ShowChampionGameRecoveryHPTip(ChampionGameRecoveryHP item)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.ChampionGameRecoveryHPTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<ChampionGameRecoveryHPTip>().Show(item);
        SetPanelDepth(tObj);
    }

    /// <summary>
    /// 显示军团胜负结果界面
    /// </summary>
    /// <param name="sTip"></param>
    public void ShowGuildWarFightReportTip(ServerTips sTip)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.GuildWarFightReportTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        // No depth is assigned for the guild war report, so it keeps its prefab depth.
        tObj.GetComponent<GuildWarFightReportTip>().ShowTip(sTip);
    }

    /// <summary>
    /// 显示通用结果提示面板
    /// </summary>
    /// <param name="tip"></param>
    public void ShowOperationResultTip(string tip)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.OperationResultTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        // No depth is assigned; the result popup keeps its prefab depth.
        tObj.GetComponent<OperationResultTip>().SetContext(tip);
    }
    public void ShowCommentTip(string url)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CommentTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<CommentTip>().SetUrl(url);
        SetPanelDepth(tObj);
    }

    public void ShowCommentTip2()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.CommentTip2) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    public void ShowPropertyTextItem(string str)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.PropertyTextItem) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        // The property text item gets no depth; it is set up only through SetItemValue.
        PropertyTextItem item = tObj.GetComponent<PropertyTextItem>();
        item.SetItemValue(str);
    }

    public void ShowSweep(List<FightResult> list)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.SweepItem) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        // The extra increment leaves depth n+2 unused above the sweep popup.
        currentDepth++;
        tObj.GetComponent<TipsSweep>().SetItemValue(list);
    }

    public void ShowVkFriend()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipsVkInviteFriend) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    public void ShowGotoFacebookFans()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FacebookFansTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    public void FenveviaTip()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FenveviaTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    public void ShowShareTips(int shareType, byte[] b, string title, string des, int id = 0)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.TipShare) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<TipShare>().SetInfo(shareType, b, title, des, id);
        SetPanelDepth(tObj);
    }

    public void ShowGuildNationTip(NationInfo info)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.GuildNationTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        tObj.GetComponent<GuildNationTip>().Show(info);
        SetPanelDepth(tObj);
    }

	public void ShowNationSelectTip(NationItem.OnSelectNation tOnSelectNation)
	{
		GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.NationSelectTip) as GameObject;
		GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
		SetPanelDepth(tObj);
        tObj.GetComponent<NationSelectTip>().Show(tOnSelectNation);
	}

    public void ShowAwakenChallengeRebornTip()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.AwakenChallengeRebornTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
    }

    public void ShowBindingItem()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.BindingItem) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        // Set up after its depth is assigned; the counter then jumps by two more, so the next
        // popup lands at n+4.
        BindingItem item = tObj.GetComponent<BindingItem>();
        item.SetPanel();
        currentDepth+=2;
    }

    public void ShowBatchFireSailorReward()
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.BatchFireSailorReward) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        tObj.GetComponent<BatchFireSailorTip>().Refresh();
    }

    /// <summary>
    /// Returns null until a TipManager has run Awake. Callers that run earlier must check for null.
    /// </summary>
    public static TipManager GetInstance() { return instance; }


    /// <summary>
    /// Only a UIPanel on the object's root is considered. Without one, neither the object nor the
    /// counter changes. With currentDepth at 51, the panel gets 52 and the counter stays at 52.
    /// </summary>
    public void SetPanelDepth(GameObject obj)
    {
        UIPanel tempPanel = obj.GetComponent<UIPanel>();
        if (tempPanel != null)
        {
            currentDepth++;
            tempPanel.depth = currentDepth;
        }
    }


    public void ShowSelectEquipmentTip(int part)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.SelectWarshipEquipTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        SelectWarshipEquipTip tip = tObj.GetComponent<SelectWarshipEquipTip>();
        // Init runs before Refresh, so the popup is set up before the part number is applied.
        tip.Init();
        tip.Refresh(part);
    }

    public void ShowBuyEquipmentLvUpItemTip(BackpackInfo info)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.BuyEquipmentLvUpItemTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        BuyEquipmentLvUpItemTip tip = tObj.GetComponent<BuyEquipmentLvUpItemTip>();
        tip.ShowTip(info);
    }

    public void ShowEquipmentUpStarSucessTip(WarshipEquipData data)
    {
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.EquipmentUpStarSucessTip) as GameObject;
        GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
        SetPanelDepth(tObj);
        EquipmentUpStarSucessTip tip = tObj.GetComponent<EquipmentUpStarSucessTip>();
        tip.ShowTip(data);
    }

	public void ShowSameEquipmentTip()
	{
		GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.SameEquipmentTip) as GameObject;
		GameObject tObj = NGUITools.AddChild(floatTipTable.gameObject, res);
		SetPanelDepth(tObj);
	}
}
