/*
 * Fills a detail panel for one building and handles its buttons. SetItemValue takes a
 * Construction, calls ShowItem for the description and mine output, then sets the level title, the
 * requirement line and the upgrade cost labels. It then picks which buttons show from two things:
 * the building's subclass (mine or function building) and its state (OPENED or UPLEVELING). While
 * the building is upgrading, Update redraws the countdown every frame. The button handlers either
 * send level-up requests through ConstructionAction and refresh the current panel, or hide this
 * item and open another panel. The controllers are fetched from the current player's handlers on
 * every access and are not cached.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;


public class BuildingItem : MonoBehaviour, IItemValue
{
    /// <summary>
    /// Set only by SetItemValue. Update and every button handler read it, so SetItemValue must run
    /// before the item is updated or clicked.
    /// </summary>
    private Construction building;
    //建造按钮
    public GameObject Btn_build;
    //功能值
    public GameObject NeedConditions;
    public UILabel funSpirte;
    //建造矿的其他各项参数
    public GameObject Mine;
    //升级时间物体
    public GameObject LevelTime;
    //建筑材料的其他各项参数物体
    public GameObject buildMaterial;
    //升级时间文本
    public UILabel label_time;
    //建筑信息文本
    public UILabel Label_Info;
    //矿产量文本
    public UILabel Label_OutPut;
    //矿存储量文本
    public UILabel Label_Capacity;
    public UILabel Label_LV;


    //需要资源文本
    public UILabel Label_Iron;
    public UILabel Label_Color;
    public UILabel Label_Part;
    public UILabel Label_Oil;

    //需要建筑
    public UILabel NeedLabel;


    //加速按钮
    public GameObject Btn_SpeedUp;
    //取消建造按钮
    public GameObject Btn_Cancel;
    //进入建筑按钮
    public GameObject Btn_Enter;
    //取消建造警告窗口
    public GameObject WarningWindow;

    //加速花费的钻石文本
    public UILabel Label_SpeedUp;
    public UILabel SpeedUpLabel;

    public UIGrid CurrencyGrid;

    public GameObject GoIron;
    public GameObject GoColor;
    public GameObject GOOil;
    public GameObject redPointObj;
    public GameObject levelUpObj;
    public GameObject RedPointLvUp;

    /// <summary>
    /// Read only by currencyShow, which hides the entries whose num is zero.
    /// </summary>
    public List<UINum> NumList = new List<UINum>();
    /// <summary>
    /// This and the two properties below look up the handler on every access. The `as` cast yields
    /// null if the registered handler has another type.
    /// </summary>
    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }
    private ConstructionController buildingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        }
    }
    private Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }

    /// <summary>
    /// The item must be a Construction, or the cast throws. ShowItem runs first and sets Mine's
    /// visibility and the description; the function-building branch below then turns Mine off
    /// again.
    /// </summary>
    public void SetItemValue(object item)
    {
        building = (Construction)item;
        ShowItem(building);
        if (redPointObj)
        {
            NGUITools.SetActive(redPointObj, false);
        }
        if (redPointObj)
        {

            // The red point reflects the controller's enter check for this building type.
            if (buildingController.IsEnterNeedRedPoint(building.getBuildingType()))
            {
                NGUITools.SetActive(redPointObj, true);
            }
            else
            {
                NGUITools.SetActive(redPointObj, false);
            }
        }
        // Level 0 shows the bare name. For example, level 3 shows the name followed by two spaces
        // and "Lv3".
        if (building.GetBuildingInfo().level != 0)
        {
            Label_LV.text = building.GetBuildingInfo().name + "  Lv" + building.GetBuildingInfo().level;
        }
        else
        {
            Label_LV.text = building.GetBuildingInfo().name;
        }
        ConstructionInfo info = building.GetBuildingInfo();
        // Only the first required building is shown, paired with the level at the same index. Its
        // colour tag depends on IsSatisfy. NeedBuildingLv must have at least as many entries as
        // NeedBuildingIDs.
        if (info.NeedBuildingIDs.Count > 0)
        {
            NeedConditions.SetActive(true);
            if (buildingController.IsSatisfy(info.NeedBuildingIDs[0], info.NeedBuildingLv[0]))
            {
                NeedLabel.text = "[50ff00]" + buildingController.GetName(info.NeedBuildingIDs[0]) + " Lv" + info.NeedBuildingLv[0];
            }
            else
            {

                NeedLabel.text = "[ff0000]" + buildingController.GetName(info.NeedBuildingIDs[0]) + " Lv" + info.NeedBuildingLv[0];
            }

        }
        else
        {
            // With no building requirement, the line shows the player-level requirement when it is
            // above zero, otherwise a fixed config text. Either way NeedConditions stays visible.
            NeedConditions.SetActive(true);
            if (building.GetBuildingInfo().upLevelNeedPlayerLevel > 0)
            {
                if (player.level >= building.GetBuildingInfo().upLevelNeedPlayerLevel)
                {
                    NeedLabel.text = "[50ff00]" + Config.ConfigString[1224] + " Lv" + building.GetBuildingInfo().upLevelNeedPlayerLevel;
                }
                else
                {

                    NeedLabel.text = "[ff0000]" + Config.ConfigString[1224] + " Lv" + building.GetBuildingInfo().upLevelNeedPlayerLevel;
                }
            }
            else
            {
                NeedLabel.text = "[50ff00]" + Config.ConfigString[1129];
            }

        }
        // The level-up marker is shown only when the info holds a nonzero next-level id.
        if (building.GetBuildingInfo().nextLevelId != 0)
        {
            levelUpObj.SetActive(true);
        }
        else
        {
            levelUpObj.SetActive(false);
        }
        // Mine buildings never show the enter button. label_time starts with the full upgrade
        // time, and Update replaces it with the countdown while upgrading.
        if (building is AbsMineConstruction)
        {
            Btn_Enter.SetActive(false);
            MineInfo info2 = ((AbsMineConstruction)building).GetInfo();
            label_time.text = TimeManager.TimeToString(info2.GetPlusedUpLevelNeedTime());
            if (building.GetBuildingState() == BuildingState.OPENED)
            {
                Btn_build.SetActive(true);
                buildMaterial.SetActive(false);
                Btn_SpeedUp.SetActive(false);
                Btn_Cancel.SetActive(false);
                funSpirte.text = Config.ConfigString[673];
                // Upgrade costs are only filled in for the OPENED and UPLEVELING states. In any
                // other state the labels keep their earlier values.
                CurrencyCount(info2.upLevelNeedCurrencyTypeIds, info2.upLevelNeedCurrencyNums);
                if (RedPointLvUp)
                {
                    RedPointLvUp.SetActive(buildingController.CheckLvUp(building.getBuildingType()));
                }
                // The build button sits centred at x=0. During an upgrade, speed-up and cancel
                // take x=120 and x=-120 at the same height.
                Btn_build.transform.localPosition = new Vector3(0f, 32f, 0f);
            }
            else if (building.GetBuildingState() == BuildingState.UPLEVELING)
            {
                Btn_build.SetActive(false);
                funSpirte.text = Config.ConfigString[704];
                buildMaterial.SetActive(false);
                Btn_SpeedUp.SetActive(true);
                Btn_Cancel.SetActive(true);
                // The diamond price comes from the seconds left on the building timer. A price of
                // zero or less puts an extra config string in front of the button text.
                int num = currencyController.CostNeedDiamond(building.time.currentTime);
                Label_SpeedUp.text = num.ToString();
                if (SpeedUpLabel)
                {
                    if (num <= 0)
                    {
                        SpeedUpLabel.text = Config.ConfigString[110] + Config.ConfigString[704];
                    }
                    else
                    {
                        SpeedUpLabel.text = Config.ConfigString[704];
                    }
                }

                CurrencyCount(info2.upLevelNeedCurrencyTypeIds, info2.upLevelNeedCurrencyNums);
                Btn_SpeedUp.transform.localPosition = new Vector3(120f, 32f, 0f);
                Btn_Cancel.transform.localPosition = new Vector3(-120f, 32f, 0f);
            }
            else
            {
                TipManager.GetInstance().ShowTip(41001, null, null, null, null);
            }
            // This runs after the state branch, so the material block always ends visible for
            // mines, overriding the hide done in both state cases.
            buildMaterial.SetActive(true);
        }
        else if (building is FunctionConstruction)
        {
            // Function buildings hide the mine block and show the upgrade time only in the OPENED
            // state.
            FunctionConstructionInfo info3 = ((FunctionConstruction)building).GetInfo();
            Mine.SetActive(false);
            if (building.GetBuildingState() == BuildingState.OPENED)
            {
                Btn_build.SetActive(true);
                buildMaterial.SetActive(true);
                Btn_SpeedUp.SetActive(false);
                Btn_Cancel.SetActive(false);
                funSpirte.text = Config.ConfigString[673];
                LevelTime.SetActive(true);
                label_time.text = TimeManager.TimeToString(info3.GetPlusedUpLevelNeedTime());
                if (RedPointLvUp)
                {
                    RedPointLvUp.SetActive(buildingController.CheckLvUp(building.getBuildingType()));
                }
                if (building.getBuildingType() != BuildingType.MAINBASE)
                {
                    Btn_build.transform.localPosition = new Vector3(0f, 32f, 0f);
                }
                else
                {
                    Btn_build.transform.localPosition = new Vector3(0f, 32f, 0f);
                }
            }
            else if (building.GetBuildingState() == BuildingState.UPLEVELING)
            {
                Btn_build.SetActive(false);
                funSpirte.text = Config.ConfigString[704];
                buildMaterial.SetActive(false);
                Btn_SpeedUp.SetActive(true);
                Btn_Cancel.SetActive(true);
                int num2 = currencyController.CostNeedDiamond(building.time.currentTime);
                Label_SpeedUp.text = num2.ToString();
                if (SpeedUpLabel)
                {
                    if (num2 <= 0)
                    {
                        SpeedUpLabel.text = Config.ConfigString[110] + Config.ConfigString[704];
                    }
                    else
                    {
                        SpeedUpLabel.text = Config.ConfigString[704];
                    }
                }

                if (building.getBuildingType() != BuildingType.MAINBASE)
                {
                    Btn_SpeedUp.transform.localPosition = new Vector3(120f, 32f, 0f);
                    Btn_Cancel.transform.localPosition = new Vector3(-120f, 32f, 0f);
                }
                else
                {
                    Btn_SpeedUp.transform.localPosition = new Vector3(120f, 32f, 0f);
                    Btn_Cancel.transform.localPosition = new Vector3(-120f, 32f, 0f);
                }
            }
            // Unlike the mine branch, costs are filled in whatever the state.
            CurrencyCount(info3.upLevelNeedCurrencyTypeIds, info3.upLevelNeedCurrencyNums);
            buildMaterial.SetActive(true);
            // Every function building except the main base gets an enter button.
            if (building.getBuildingType() != BuildingType.MAINBASE)
            {
                Btn_Enter.SetActive(true);
            }
            else
            {
                Btn_Enter.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs an Animation component with a "CheckInfo" clip, or the indexer fails. The speed is
    /// reset to 1 so each enable plays the clip forward at normal rate.
    /// </summary>
    void OnEnable()
    {

        Animation anim = GetComponent<Animation>();
        anim["CheckInfo"].speed = 1;
        anim.Play();

    }

    /// <summary>
    /// The remaining time is truncated to whole seconds, so 12.7 shows as 12.
    /// </summary>
    void Update()
    {
        if (building.GetBuildingState() == BuildingState.UPLEVELING)
        {
            label_time.text = TimeManager.TimeToString((int)building.time.currentTime);
        }
    }

    #region item事件

    /// <summary>
    /// Returns this component, not the Construction it shows.
    /// </summary>
    public object GetItemValue()
    {
        return this;
    }
    #endregion

    #region 列表响应

    /// <summary>
    /// Level-up passes three gates in order: the building-level check, the free-queue check, then
    /// paying the cost. UseAllCurrency is given this gameObject and the method name
    /// LevelUpBuildingByDim; LevelUpBuilding runs only when it returns true.
    /// </summary>
    public void LvUp()
    {

        if (buildingController.CheckLvUpByLevel(building.getBuildingType()))
        {
            if (buildingController.CheckLvUpCount())
            {
                if (currencyController.UseAllCurrency(building.GetBuildingInfo().GetUpLevelNeedCurrencyList(), this.gameObject, "LevelUpBuildingByDim"))
                {
                    LevelUpBuilding();
                }
            }
            else
            {
                TipManager.GetInstance().ShowBuildingQueue();
            }
        }
        else
        {
            // If the level check fails, the main base gets a plain tip. Other buildings get a tip
            // that links to the main base view.
            if (building.getBuildingType() == BuildingType.MAINBASE)
            {
                TipManager.GetInstance().ShowTip(10007, null, null, null, null);
            }
            else
            {
                TipInfo info = TipPool.GetTipInfo(20005);
                BuildView buildView = buildingController.GetBuildView(BuildingType.MAINBASE);
                TipManager.GetInstance().ShowGoDirectTip(info.description, buildView, null);
            }
        }
    }



    /// <summary>
    /// The item hides itself first, then opens the panel that matches the building type.
    /// IsLookingBuild is cleared for every type, including types with no branch here.
    /// </summary>
    public void EnterIn()
    {
        gameObject.SetActive(false);
        if (building.getBuildingType() == BuildingType.CAPTAINSCHOOL)
        {

            schoolController.ApplyRecruitCost();
            schoolController.ApplyLeightenPosition();
            schoolController.ApplyEmployedSailors();
            GameManager.GetInstance().StartCoroutine(schoolController.ShowCaptainPanel());

        }
        else if (building.getBuildingType() == BuildingType.SHIPHOUSE)
        {

            PanelManager.GetInstance().ShowPanel(Config.ShipHouse, false, false);
        }
        else if (building.getBuildingType() == BuildingType.SHOP)
        {
            ShopAction.GetInstance().ApplyShopList(1); //1:钻石
            ShopAction.GetInstance().GetPlayerGoods();
            PanelManager.GetInstance().ShowPanel(Config.ShopPanel, true, false);
        }
        else if (building.getBuildingType() == BuildingType.MAINBASE)
        {
            GuideController guide = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
            TipManager.GetInstance().ShowTip(40005, null, null, null, null);
        }
        else if (building.getBuildingType() == BuildingType.FIGHTHOUSE)
        {
            CrossServerWarAction.GetInstance().ApplyCheckCrossServerWarOpen();
            MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
            PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel, true, false);
        }
        //夜店
        else if (building.getBuildingType() == BuildingType.BAR)
        {
            PlayerPanel.instance.OnActivity();
        }
        else if (building.getBuildingType() == BuildingType.BARRACKS)
        {

            GameManager.GetInstance().StartCoroutine(schoolController.ShowSailorPanel());

        }
        else if (building.getBuildingType() == BuildingType.GRADUATESCHOOL)
        {
            instituteController.ApplyInstituteProject();
            PanelManager.GetInstance().ShowPanel(Config.InstitutePanel, true, false);
        }
        PlayerPanel.instance.IsLookingBuild = false;
    }

    //加速升级
    public void SpeedUp()
    {
        // The callback FinishLevelUp is named on this gameObject, with a tag built from the ids.
        // For example, id 5 and infoId 301 give "2$5-301".
        TipManager.GetInstance().ShowTimeToDimTip(building.time, this.gameObject,
                "FinishLevelUp", "2$" + building.id + "-" + building.infoId);
    }

    //取消升级
    public void CancelLvUp()
    {
        // Only opens the warning window and hides this item; no request is sent here.
        WarningWindow.SetActive(true);
        gameObject.SetActive(false);
    }

    //完成升级
    public void FinishLevelUp()
    {
        //向服务器发送加速升级消息
        ConstructionAction.GetInstance().FinishLevelUp(1, (byte)building.id, 1);
        // The id is cast to byte, so ids above 255 wrap (300 becomes 44). The panel is refreshed
        // right after the request is sent, not after a reply.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void LevelUpBuilding()
    {

        // A full queue blocks the request. For example, with 2 upgrades running and TimeCountTeam
        // 2, only the queue tip is shown.
        if (buildingController.LevelUpBuilds.Count >= buildingController.TimeCountTeam)
        {
            TipManager.GetInstance().ShowBuildingQueue();
            return;
        }
        ConstructionAction.GetInstance().ApplyLevelUp(1, (byte)building.id, 0);

        PanelManager.GetInstance().RefrushCurrentPanel();


    }
    /// <summary>
    /// Skips the queue check. It differs from LevelUpBuilding's request only in the last argument,
    /// 1 instead of 0.
    /// </summary>
    public void LevelUpBuildingByDim()
    {
        ConstructionAction.GetInstance().ApplyLevelUp(1, (byte)building.id, 1);
        PanelManager.GetInstance().RefrushCurrentPanel();
        
    }
    #endregion

    #region 建筑材料消耗计算
    /// <summary>
    /// Parses the paired type and amount strings into currencies. All four labels are reset to "0"
    /// first, so values left from a previously shown building are cleared. Gold is ignored, and the
    /// other amounts go through ToChineseK.
    /// </summary>
    public void CurrencyCount(string typeID, string num)
    {
        List<Currency> list = Currency.GetCurrencyListByString(typeID, num);
        var defultString = 0;
        Label_Color.text = defultString.ToString();
        Label_Iron.text = defultString.ToString();
        Label_Oil.text = defultString.ToString();
        Label_Part.text = defultString.ToString();
        foreach (Currency currency in list)
        {
            switch (currency.type)
            {
                case Currency.CURRENCY_TYPE.GOLD:
                    // nothing
                    break;
                case Currency.CURRENCY_TYPE.STEEL:
                    Label_Iron.text = Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.OIL:
                    Label_Oil.text = Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    Label_Color.text = Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    Label_Part.text = Currency.ToChineseK(currency.restAmount);
                    break;
            }
        }
        // Visibility depends on the label text being exactly "0", not on the amount. The part
        // label has no object toggled here.
        if (!Label_Iron.text.Equals("0"))
        {
            GoIron.SetActive(true);
        }
        else
        {
            GoIron.SetActive(false);
        }
        if (!Label_Color.text.Equals("0"))
        {
            GoColor.SetActive(true);
        }
        else
        {
            GoColor.SetActive(false);
        }
        if (!Label_Oil.text.Equals("0"))
        {
            GOOil.SetActive(true);
        }
        else
        {
            GOOil.SetActive(false);
        }
        // Repositions the grid so hidden cost entries do not leave gaps.
        CurrencyGrid.Reposition();
    }
    #endregion

    #region 面板响应
    void Cancel()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region 显示建筑信息
    /// <summary>
    /// Only hides zero entries and never turns them back on.
    /// </summary>
    private void currencyShow()
    {
        for (int n = 0; n < NumList.Count; n++)
        {
            if (NumList[n].num == 0)
            {
                NumList[n].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// A literal backslash-n in the description text becomes a real line break. An empty
    /// description clears the label.
    /// </summary>
    public void ShowItem(Construction building)
    {
        int num = 0;
        if ((building is FunctionConstruction))
        {
            Mine.SetActive(false);
            if ((building is FunctionConstruction))
            {
                if (!building.GetBuildingInfo().description.Equals(string.Empty))
                {
                    string temp = building.GetBuildingInfo().description.Replace(@"\n", "\n");
                    Label_Info.text = temp;
                }
                else
                {
                    Label_Info.text = string.Empty;
                }
            }
        }
        else if ((building is AbsMineConstruction))
        {
            Mine.SetActive(true);
            if (!building.GetBuildingInfo().description.Equals(string.Empty))
            {
                string temp = building.GetBuildingInfo().description.Replace(@"\n", "\n");
                Label_Info.text = temp;
            }
            else
            {
                Label_Info.text = string.Empty;
            }
            // The output gets a research bonus when the index is above 0. The added amount is
            // res*index if that exceeds 1, otherwise 1. For example, 100 with 0.2 gives 120, and 2
            // with 0.1 gives 3.
            float res = ((AbsMineConstruction)building).GetInfo().outPut;
            float index = instituteController.GetBuildingPlusProperty(building.getBuildingType());
            if (index > 0)
            {
                res += res * index > 1 ? res * index : 1;
            }
            // Capacity is shown as eight times the adjusted output, so 120 gives 960. Both values
            // are truncated to int before formatting.
            float up_count = res * 8;
            Label_Capacity.text = Currency.ToChineseK((int)up_count);
            Label_OutPut.text = Currency.ToChineseK((int)res) + Config.ConfigString[31];
        }
    }
    /// <summary>
    /// Returns the increase, clamped at zero. For example, 50 to 80 gives 30, and 80 to 50 gives 0.
    /// </summary>
    public float ContrastValue(float NowNum, float NextNum)
    {
        if ((NextNum - NowNum) < 0)
        {
            return 0;
        }
        else
        {
            return (NextNum - NowNum);
        }
    }
    #endregion


    /// <summary>
    /// Looked up on every access, like the other controller properties.
    /// </summary>
    private InstituteController instituteController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; } }
    private SchoolHandler schoolController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler; } }

}
