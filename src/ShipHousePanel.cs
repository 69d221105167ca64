/*
 * Drives the ship-house screen. It shows the selected warship, lets the player step through owned
 * ships, and filters the ship list by star level and nation. It also opens sub-views for refit,
 * fleet team, captain, sailors, scrapping and reform. Nearly every user action changes an active
 * flag, a toggle or the state field and then calls Refresh, which rebuilds the whole view from the
 * ShipHouseController's curSelectShip and the current toggle values. Game data comes from
 * properties that look up the player's handlers on every access, so no controller reference is
 * held between calls. Requests such as selling, scrapping and auto-upgrading go through the Action
 * singletons, and the panel only reads back the controller's lists.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SailorList = System.Collections.Generic.List<SailorData>;
using AbsWarshipList = System.Collections.Generic.List<AbsWarship>;

/// <summary>
/// The static instance is assigned in both Start and Init. AddTextShow parents its floating text
/// under instance.PropTextGrid, so it depends on that assignment.
/// </summary>
public class ShipHousePanel : BasePanel {
    #region 组件

    public static ShipHousePanel instance;
    public UILabel labFightPower;
    public GameObject tipObj;
    #region 左上控制按钮
    public GameObject BluePrint;
    public GameObject itemParent;
    public GameObject PropTextGrid;
    public GameObject Btn_ShipRefit;
    public GameObject Btn_ShipTeam;
    public UIPanel ship_List_Item;

    /// <summary>
    /// Flipped by OnTeam and reset to false on every OnEnable.
    /// </summary>
    bool isShowTeam = false;
    #endregion

    #region 等级解锁
    /// <summary>
    /// One label per sailor slot. Init writes into label i the captain level needed to open slot i
    /// + 1, so index 0 describes slot 1.
    /// </summary>
    public List<UILabel> OpenLvList;

    #endregion

    #region 红点
    public GameObject Red_Unit;
    public GameObject Red_Team;
    public GameObject Red_BluePrint;
    public GameObject Red_Captain;
    public GameObject Red_CaptainBtn;

    #endregion

    #region 报废界面 组件
    public GameObject DestoryWin;
    public UILabel label_dGold;
    public UILabel label_dIron;
    public UILabel label_dPart;
    public UILabel label_dColor;
    public UILabel label_dOil;
    public UILabel label_dSoul;
    public GameObject SoulObj;
    public List<GoodsItem> DesGoodsList;
    public ShipItem DestroyShipItem;
    /// <summary>
    /// OnHideUI deactivates these objects together and reactivates them together.
    /// </summary>
    public List<GameObject> hideUiObjList;

    /// <summary>
    /// Shown by RefreshDestroy only when the controller's destoryBackpackData exists and its num is
    /// above zero.
    /// </summary>
    public GoodsItem destoryPieceItem;
    #endregion

    public UILabel shipNameLabel;
    public ShipListItem shipListItem;
    public UIToggle toggleCaptain;
    public UIToggle toggleUnit;
    public UIToggle toggleFleet;
    public UIToggle toggleBlueMap;
    public GameObject attributeObj;
    public GameObject captainSailorObj;
    public GameObject shipRefit;

    public GameObject fleetObj;
    public ShipAttributeItem shipAttributeItem;
    public UILabel labShipSkillName;
    public UILabel labShipSkillDescribe;
    public UIIcon shipSkillIcon;
    public CaptainIcon captainIcon;
    public UILabel Label_CaptainLv;
    public GameObject AddCaptianLabel;
    public UITexture captainCountryId;
    public List<GameObject> starList;
    public GameObject captainObj;
    public CaptainListItem captainListItem;
    public CaptainOperateItem currentCaptainDetail;
    public CaptainOperateItem compareItem;
    public UIGrid gridStar;
    public InPositionSailorItemGroup inPositionSailorItemGroup;
    public AllSailorsItemGroup allSailorsItemGroup;
    /// <summary>
    /// Set to false by OnShowSailorCaptain and to true by OnShowWarship.
    /// </summary>
    private bool isShowShip = false;
    public GameObject shipTeam;
    public GameObject shipGrid;

    public SailorAutoUpgradeDetail sailorAutoUpgradeDetail;
    #region 筛选舰船
    /// <summary>
    /// There is one toggle per warship lv from 0 to 5. CheckStar rejects any lv outside that range
    /// whatever these toggles say.
    /// </summary>
    public UIToggle noStar;
    public UIToggle oneStar;
    public UIToggle twoStar;
    public UIToggle threeStar;
    public UIToggle fourStar;
    public UIToggle fiveStar;
    /// <summary>
    /// Nation filter toggles, matched by CheckNation against five NationType values. toggleNazi is
    /// the one checked for NationType.GERMANY.
    /// </summary>
    public UIToggle toggleUS;
    public UIToggle toggleUK;
    public UIToggle toggleNazi;
    public UIToggle toggleJP;
    public UIToggle toggleRus;
    public GameObject shipFilterObj;
    #endregion

    public GameObject ReformBtn;
    public GameObject ReformBtnNoOpen;
    /// <summary>
    /// Numbering starts at 1, so House = 1, Refit = 2, Repair = 3, Team = 4, Captain = 5 and Sailor
    /// = 6. Refresh does not branch on this value; OnHideUI acts only while it is House.
    /// </summary>
    public enum ShipHouseState { House = 1, Refit, Repair, Team, Captain, Sailor }
    public ShipHouseState state = ShipHouseState.House;
    /// <summary>
    /// Holds the floating property texts created by the current AddTextShow run. Each new text
    /// waits on the animation of the entry before it.
    /// </summary>
    private List<PropertyTextItem> Text_List = new List<PropertyTextItem>();


    /// <summary>
    /// Refresh sets this to true when fewer than five ships pass the filter (team ships plus free
    /// ships counted together), and to false otherwise.
    /// </summary>
    public bool isNeedResetShipList {
        get {
            return _isNeedResetShipList;
        }

        set {
            _isNeedResetShipList = value;
        }
    }

    /// <summary>
    /// Turns every filter toggle on, so the first Refresh lists ships of all star levels and
    /// nations.
    /// </summary>
    void Start() {
        instance = this;
        ResetToggles();
    }
    #endregion


    #region 基础方法
    bool isHideUI = false;
    private bool _isNeedResetShipList = false;

    /// <summary>
    /// Sets the battle mode and recomputes spell buffs over all owned ships and the in-team ships.
    /// It then waits for the base Show, run as a coroutine on the GameManager.
    /// </summary>
    public override IEnumerator Show() {
        PlayerTitle.GetInstance().ShowPlayerTitle(true);
        // 美术提供特写镜头角度，当再次回来时不再normal
        battleController.battleMode = BattleMode.GUANKA;

        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());
        yield return GameManager.GetInstance().StartCoroutine(base.Show());
    }

    /// <summary>
    /// Requires GetWarshipList(true) to hold at least one ship whenever nothing is selected,
    /// because index 0 is read directly. SureToDestroy refuses to scrap the last ship, which keeps
    /// this list non-empty.
    /// </summary>
    void OnEnable() {
        BuildingCamera.instance.GotoShipHouse();
        if (shiphouse.curSelectShip == null) {
            shiphouse.curSelectShip = warShipController.GetWarshipList(true)[0];
        }

        GameManager.GetInstance().StartCoroutine(ShipObject.GetInstance().SetShipObj(shiphouse.curSelectShip, true));

        GuideController gc = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        // The blueprint and team buttons stay hidden until the BluePrints guide is finished.
        if (!gc.IsFinishGuide(GuideType.BluePrints)) {
            BluePrint.SetActive(false);
            Btn_ShipTeam.SetActive(false);
        } else {
            BluePrint.SetActive(true);
            Btn_ShipTeam.SetActive(true);
        }
        // While the blueprints guide itself is running, both buttons are forced visible so the
        // guide can use them.
        if (gc.CurGuide != null && gc.CurGuide is GuideForBluePrints) {
            BluePrint.SetActive(true);
            Btn_ShipTeam.SetActive(true);
        }

        // Disabled after GotoShipHouse, so the camera's own per-frame updates do not run while
        // this panel is open.
        BuildingCamera.instance.enabled = false;

        isShowTeam = false;
        #region 清空临时加成
        // Walks backwards because DestroyImmediate removes each child at once, which shifts the
        // indices of the children after it. This clears floating texts left over from an earlier
        // visit.
        for (int i = this.PropTextGrid.transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate(this.PropTextGrid.transform.GetChild(i).gameObject);
        }
        #endregion

        // The blueprint red dot follows bluePrintsController.Check() each time the panel is
        // enabled.
        Red_BluePrint.SetActive(bluePrintsController.Check());
    }

    /// <summary>
    /// Initialises every child widget that Refresh fills later. It starts in House state with the
    /// refit and fleet views hidden and the ship list shown.
    /// </summary>
    public override IEnumerator Init() {
        instance = this;
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
        shipListItem.Init();
        shipRefit.GetComponent<ShipRefit>().Init();
        shipTeam.GetComponent<ShipTeam>().Init(this);
        captainListItem.Init();
        captainListItem.SetShipHousePanel(this);
        currentCaptainDetail.Init();
        compareItem.Init();

        shipRefit.SetActive(false);
        fleetObj.SetActive(false);
        shipListItem.gameObject.SetActive(true);
        state = ShipHouseState.House;

        inPositionSailorItemGroup.Init();

        for (int i = 0; i < OpenLvList.Count; i++) {
            // Each label is a config prefix plus the needCaptainLv of the matching slot. For
            // example, i = 2 reads GetOpenInfo(3).
            OpenLvList[i].text = Config.ConfigString[1142] + SailorPool.GetOpenInfo((byte)(i + 1)).needCaptainLv.ToString();
        }

        allSailorsItemGroup.Init();
    }

    /// <summary>
    /// Rebuilds the whole screen from curSelectShip and the toggles. It fills the ship list,
    /// attributes and skill first, then the captain, refit and fleet sections, then the red dots,
    /// the floating text, auto-upgrade and the reform buttons.
    /// </summary>
    public override void Refresh() {
        base.Refresh();
        labFightPower.text = GameManager.GetInstance().GetPlayer().fightPower.ToString();

        // With no ship selected, Refresh clears the name, hides the attribute and captain panels
        // and returns early. The ship list, red dots and reform buttons are left unchanged.
        if (shiphouse.curSelectShip == null) {
            shipNameLabel.text = string.Empty;
            attributeObj.SetActive(false);
            captainSailorObj.SetActive(false);
            return;
        }

        shipNameLabel.color = Config.GetShipColor(shiphouse.curSelectShip.GetWarshipInfo().lv);
        shipNameLabel.text = shiphouse.curSelectShip.shipName;

        // Free ships are filtered, then sorted by fight power. sortType is a static field, so this
        // setting also decides how any later Sort of AbsWarship lists compares.
        AbsWarshipList allShips = FilterShip(shiphouse.GetShipOnFree());
        AbsWarship.sortType = AbsWarship.SortType.FightPwoer;
        allShips.Sort();

        // Filtered team ships come first in team order, with the sorted free ships appended after
        // them. For example, 2 team ships and 2 free ships give 4 entries, which is below 5, so
        // isNeedResetShipList becomes true.
        var inTeamShipList = FilterShip(shiphouse.WarShipTeam.GetShipList());
        inTeamShipList.AddRange(allShips);
        if (inTeamShipList.Count < 5) {
            isNeedResetShipList = true;
        } else {
            isNeedResetShipList = false;
        }
        shipListItem.SetItemValue(inTeamShipList);
        attributeObj.SetActive(true);
        shipAttributeItem.SetItemValue(shiphouse.curSelectShip);
        labShipSkillName.text = shiphouse.curSelectShip.spell.spellInfo.name;
        labShipSkillDescribe.text = shiphouse.curSelectShip.spell.spellInfo.description;
        shipSkillIcon.SetIcon(shiphouse.curSelectShip.spell);

        // The captain and sailor section is built only while the captain toggle is on; otherwise
        // the whole section is hidden.
        if (toggleCaptain.value) {
            captainSailorObj.SetActive(true);
            Officer captain = shiphouse.curSelectShip.GetCaptain();
            if (captain != null) {
                NGUITools.SetActive(captainIcon.HeadIcon.icon.gameObject, true);
                captainIcon.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv, 0, 0);
                captainCountryId.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + OfficerPool.GetCountrySpriteName(captain.officerInfo)) as Texture;
                AddCaptianLabel.SetActive(false);
                Label_CaptainLv.text = captain.level.ToString();
                // The first promotionStarlv stars are shown. With promotionStarlv 3 and five
                // stars, indices 0 to 2 are on and 3 and 4 are off.
                for (int i = 0; i < starList.Count; i++) {
                    if (i < captain.promotionStarlv) {
                        starList[i].SetActive(true);
                    } else {
                        starList[i].SetActive(false);
                    }
                }
            } else {
                NGUITools.SetActive(captainIcon.HeadIcon.icon.gameObject, false);
                // With no captain, the icon is reset with a null officer and rank 1, and the "add
                // captain" label is shown instead of the level.
                captainIcon.SetValue(null, 0, 1, 0, 0);
                captainCountryId.mainTexture = null;
                AddCaptianLabel.SetActive(true);
                Label_CaptainLv.text = string.Empty;
                for (int i = 0; i < starList.Count; i++) {
                    starList[i].SetActive(false);
                }
            }
            // Re-lays out the star grid after the visibility changes, so the visible stars close
            // up.
            gridStar.Reposition();

            // Sub-views are refreshed only while they are active, so hidden ones are not rebuilt.
            if (captainObj.activeSelf) {
                captainListItem.ChangeList();
                captainListItem.Refresh();
                currentCaptainDetail.SetItemValue(shiphouse.curSelectShip.GetCaptain());
                compareItem.Refresh();
            }

            if (inPositionSailorItemGroup.gameObject.activeSelf) {
                inPositionSailorItemGroup.Refresh();
            }

            if (allSailorsItemGroup.gameObject.activeSelf) {
                allSailorsItemGroup.Refresh();
            }
        } else {
            captainSailorObj.SetActive(false);
        }

        // Refit and tipObj are shown in turn: refit open hides the tip, and refit closed shows it.
        if (toggleUnit.value) {
            shipRefit.SetActive(true);
            tipObj.SetActive(false);
            ShipRefit refit = shipRefit.GetComponent<ShipRefit>();
            refit.Refresh();
        } else {
            shipRefit.SetActive(false);
            tipObj.SetActive(true);
        }

        if (toggleFleet.value) {
            fleetObj.SetActive(true);
            shipTeam.GetComponent<ShipTeam>().Refresh();
        } else {
            fleetObj.SetActive(false);
        }

        #region 图鉴开关
        // The blueprint toggle follows whether the ShipBluePrints panel is currently active; it
        // does not open or close that panel.
        ShipBluePrintsPanel Sbp = PanelManager.GetInstance().GetPanel(Config.ShipBluePrints) as ShipBluePrintsPanel;
        if (Sbp != null && Sbp.gameObject.activeSelf) {
            toggleBlueMap.value = true;
        } else {
            toggleBlueMap.value = false;
        }
        #endregion

        RefreshDestroy();
        // The captain red dot is shown only when the selected ship reports a captain operation is
        // available.
        if (Red_Captain) {
            Red_Captain.SetActive(false);
            if (shiphouse.curSelectShip != null && shiphouse.curSelectShip.IsCanOperationCaptian()) {
                Red_Captain.SetActive(true);
            }
        }
        // The captain button's red dot also covers sailor operations. It is shown only while the
        // captain tab is closed, because with the tab open its content is already visible.
        if (!toggleCaptain.value) {
            if (Red_CaptainBtn) {
                Red_CaptainBtn.SetActive(false);
                if (shiphouse.curSelectShip != null) {
                    if (shiphouse.curSelectShip.IsCanOperationCaptian() || shiphouse.curSelectShip.IsCanOperationSailor()) {
                        Red_CaptainBtn.SetActive(true);
                    }
                }
            }
        } else if (Red_CaptainBtn) {
            Red_CaptainBtn.SetActive(false);
        }
        // AddTextShow clears IsChangeProperty before its first yield, and StartCoroutine runs it
        // synchronously up to that point. So a second Refresh in the same frame does not start
        // another run.
        if (shiphouse.IsChangeProperty) {
            StartCoroutine(AddTextShow());
        }
        // The unit red dot shows whether the ship can level up a unit, and only while the refit
        // tab is closed.
        if (!toggleUnit.value) {
            Red_Unit.SetActive(shiphouse.curSelectShip.IsCanLevelUpUnit());
        } else if (Red_Unit) {
            Red_Unit.SetActive(false);
        }

        if (shiphouse.CheckTeam()) {
            Red_Team.SetActive(true);
        } else {
            Red_Team.SetActive(false);
        }

        if (sailorAutoUpgradeDetail.gameObject.activeSelf) {
            sailorAutoUpgradeDetail.Refresh();
        }

        // Exactly one of the two reform buttons is shown, depending on whether the WarShipReform
        // function is open.
        FunctionShieldState reform = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.WarShipReform);

        if (reform == FunctionShieldState.Open) {
            ReformBtn.SetActive(true);
            ReformBtnNoOpen.SetActive(false);
        } else {
            ReformBtn.SetActive(false);
            ReformBtnNoOpen.SetActive(true);
        }

        // Examine mode hides both reform buttons, overriding the choice above.
        if (AccountControl.isExamineMode) {
            ReformBtn.SetActive(false);
            ReformBtnNoOpen.SetActive(false);
        }

    }


    /// <summary>
    /// Toggle callback that simply redraws from the new toggle values.
    /// </summary>
    public void OnCheckToggle() {
        Refresh();
    }

    /// <summary>
    /// Resets the ship list position before redrawing, so the list opens from its start when the
    /// fleet view appears.
    /// </summary>
    public void OnShowFleet() {
        shipListItem.ReSetPos();
        Refresh();
    }

    public void OnCloseFleet() {
        toggleFleet.value = false;
        Refresh();
    }

    #endregion

    #region 界面显示

    /// <summary>
    /// 隐藏界面上按钮
    /// </summary>
    public void OnHideUI() {
        // Hiding the UI is ignored entirely until the Mission guide is finished.
        if (!guideController.IsFinishGuide(GuideType.Mission)) {
            return;
        }

        // isHideUI flips on every call that passes the guide check. Objects change only when the
        // screen is in House state with the fleet and refit views closed.
        isHideUI = !isHideUI;
        if (state == ShipHouseState.House && !fleetObj.activeSelf && !shipRefit.activeSelf) {
            if (isHideUI) {
                PlayerTitle.GetInstance().HidePlayerTitle();
            } else {
                PlayerTitle.GetInstance().ShowPlayerTitle(true);
            }
            foreach (GameObject obj in hideUiObjList) {
                if (isHideUI) {
                    obj.SetActive(false);
                    // Hiding also turns off the captain and unit toggles, so the Refresh below
                    // closes those sections as well.
                    toggleCaptain.value = false;
                    toggleUnit.value = false;
                } else {
                    obj.SetActive(true);
                }
            }
            Refresh();
        }
    }

    /// <summary>
    /// When guideController.CheckUnitOpen() fails, the unit toggle is turned back off and a tip is
    /// shown. Refresh runs in both cases, so the refit view follows the toggle.
    /// </summary>
    public void ShipRefitOnClick() {
        //判断战舰改造开关
        if (guideController.CheckUnitOpen()) {
        } else {
            toggleUnit.value = false;
            TipManager.GetInstance().ShowTip(40014);
        }

        Refresh();
    }

    /// <summary>
    /// Resets to the ship list with the Repair state; the list position is reset after the redraw.
    /// </summary>
    void ShipRepairOnClick(GameObject sender) {
        shipRefit.SetActive(false);
        fleetObj.SetActive(false);
        shipListItem.gameObject.SetActive(true);
        captainListItem.gameObject.SetActive(false);
        state = ShipHouseState.Repair;
        Refresh();
        shipListItem.ReSetPos();
    }

    /// <summary>
    /// Same as the repair switch but in House state, also resetting the list position.
    /// </summary>
    public void ShipHouseOnClick(GameObject sender) {
        shipRefit.SetActive(false);
        fleetObj.SetActive(false);
        shipListItem.gameObject.SetActive(true);
        captainListItem.gameObject.SetActive(false);
        state = ShipHouseState.House;
        Refresh();
        shipListItem.ReSetPos();
    }

    /// <summary>
    /// Like ShipHouseOnClick but keeps the current ship list scroll position.
    /// </summary>
    void SwitchShipHouse(GameObject sender) {
        shipRefit.SetActive(false);
        fleetObj.SetActive(false);
        shipListItem.gameObject.SetActive(true);
        captainListItem.gameObject.SetActive(false);
        state = ShipHouseState.House;
        Refresh();
    }

    /// <summary>
    /// Requires a selected ship. The captain list is opened on the country that matches the ship's
    /// nationality, cast directly to CaptainCountry.
    /// </summary>
    public void SwitchCaptain() {
        shipRefit.SetActive(false);
        fleetObj.SetActive(false);
        captainObj.SetActive(true);
        captainListItem.gameObject.SetActive(true);
        state = ShipHouseState.Captain;
        CaptainCountry country = (CaptainCountry)(shiphouse.curSelectShip.GetWarshipInfo().nationality);
        captainListItem.SetCurCountry(country);

        Refresh();
    }


    /// <summary>
    /// A ship with a captain opens that captain's detail; a ship without one opens the captain list
    /// for choosing.
    /// </summary>
    public void ClickOnCaptain() {
        if (shiphouse.curSelectShip.GetCaptain() != null) {
            shiphouse.curCaptain = shiphouse.curSelectShip.GetCaptain();
            ShowCaptainDetailed();
        } else {
            SwitchCaptain();
        }
    }

    /// <summary>
    /// Does nothing when the selected ship has no captain.
    /// </summary>
    public void SelectCaptain() {
        Officer captain = shiphouse.curSelectShip.GetCaptain();
        if (captain != null) {
            shiphouse.curCaptain = captain;
            ShowCaptainDetailed();
        }
    }

    /// <summary>
    /// Starts the CaptianSkill guide when the captain's first equipped spell is below level 2 and
    /// that guide is not finished. This reads index 0, so a captain must have at least one equipped
    /// spell.
    /// </summary>
    public void ShowCaptainDetailed() {
        currentCaptainDetail.gameObject.SetActive(true);
        currentCaptainDetail.SetItemValue(shiphouse.curCaptain);
        currentCaptainDetail.Show();

        var gc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        if (shiphouse.curCaptain != null && shiphouse.curCaptain.GetEquipSpellList()[0].level < 2 && !gc.IsFinishGuide(GuideType.CaptianSkill)) {
            gc.DoGuide(GuideType.CaptianSkill);
        }
    }

    /// <summary>
    /// A ship that holds a team slot is refused with a tip. Only ships outside the team are sent
    /// for sale, with the id narrowed to short.
    /// </summary>
    public void SellShip() {
        if (shiphouse.curSelectShip != null) {
            if (shiphouse.GetShipTeamPosByShipId(shiphouse.curSelectShip.id) != null) {
                TipManager.GetInstance().ShowTip(20102);
            } else {
                ShipHouseAction.GetInstance().SellShip((short)shiphouse.curSelectShip.id);
            }
        }
    }

    public void ShowSailorDetials() {
        allSailorsItemGroup.ShowSailorDetail();
    }

    /// <summary>
    /// Sets Sailor state and tells the sailor list which sailor type and post to choose for before
    /// redrawing.
    /// </summary>
    public void ShowSailors(SailorType SailorType, SailorPostType sailorPostType) {
        state = ShipHouseState.Sailor;
        allSailorsItemGroup.gameObject.SetActive(true);
        this.allSailorsItemGroup.SetChooseSailorPostType(SailorType, sailorPostType);
        Refresh();
    }

    public void HideSailors() {
        this.allSailorsItemGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// 当取消装备时重新进入船员详情界面
    /// </summary>
    public void ResetSailorButtons(GameObject button) {
        // Passes the button through to the in-position sailor group, which does the reset.
        inPositionSailorItemGroup.ResetSailorButtons(button);
    }


    #endregion 界面显示

    #region 演出
    /// <summary>
    /// Clears the team red dot on any click; Refresh sets it again from CheckTeam.
    /// </summary>
    public void OnTeam() {
        isShowTeam = !isShowTeam;
        Red_Team.SetActive(false);
    }

    /// <summary>
    /// Builds one text per changed fight property by comparing the old and new values. Texts are
    /// spawned one after another: each new item waits until the previous item's animation stops.
    /// With three strings, item 0 appears at once, item 1 after item 0 finishes, and item 2 after
    /// item 1.
    /// </summary>
    IEnumerator AddTextShow() {
        shiphouse.IsChangeProperty = false;

        List<string> stringLsit = new List<string>();
        stringLsit.AddRange(shiphouse.ChangeTextForFightProperty(shiphouse.Old_FightProperty, shiphouse.Now_FightProperty));

        // Clearing drops only the references. The spawned objects stay under PropTextGrid until
        // OnEnable destroys them.
        Text_List.Clear();
        for (int i = 0; i < stringLsit.Count; i++) {
            if (i > 0) {
                // The i - 1 < Count guard keeps the index inside Text_List, which holds exactly
                // the items this run has spawned.
                while (i - 1 < Text_List.Count && Text_List[i - 1].GetComponent<Animation>().isPlaying) {
                    yield return 1;
                }
            }
            GameObject obj1 = NGUITools.AddChild(instance.PropTextGrid, ResManager.LoadExist(Config.ComponentItemPath + Config.PropertyTextItem) as GameObject);
            obj1.GetComponent<PropertyTextItem>().SetItemValue(stringLsit[i]);
            Text_List.Add(obj1.GetComponent<PropertyTextItem>());
        }
    }
    #endregion 演出

    #region 图鉴按钮事件
    public void CheckBluePrint() {
        PanelManager.GetInstance().ShowPanel(Config.ShipBluePrints, true, false);
    }

    /// <summary>
    /// BluePrint is visible once the Mine guide is finished, or while that guide is the current
    /// one.
    /// </summary>
    void HideBtn() {
        GuideController gc = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);

        BluePrint.SetActive(false);
        if (gc.IsFinishGuide(GuideType.Mine)) {
            BluePrint.SetActive(true);
        }

        if (gc.CurGuide != null && gc.CurGuide is GuideForMine) {
            BluePrint.SetActive(true);
        }
    }
    #endregion

    #region 返回
    /// <summary>
    /// Resets the building camera before returning to the player panel.
    /// </summary>
    public override void ReturnBack() {
        BuildingCamera.instance.CameraReset();
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);
    }
    #endregion

    #region 处理逻辑


    /// <summary>
    /// Looked up from the player's handlers on every access; "as" yields null if the handler has
    /// another type.
    /// </summary>
    private SailorController sailorController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; } }
    private WarshipController warshipController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; } }



    /// <summary>
    /// 改造
    /// </summary>
    public void GoToDirect(int value) {
        // Sets Refit state and redraws.
        state = ShipHouseState.Refit;
        Refresh();
    }

    public void OnCloseScreen() {
        Refresh();
    }

    public void OnCloseShipTeam() {
        fleetObj.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 关闭报废界面
    /// </summary>
    public void CloseDestroy() {
        DestoryWin.SetActive(false);
    }

    /// <summary>
    /// 报废
    /// </summary>
    public void ShowDestroy() {
        SchoolHandler sh = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        bool open = sh.CheckOpenSchool();
        if (open) {
        } else {
            TipManager.GetInstance().ShowTip(40013);
            return;
        }

        MusicManager.instance.Play(AudioConfig.UI_RetiredButton);
        DestoryWin.SetActive(true);
        DestoryWin.GetComponent<Animation>().Play();
        ShipHouseAction.GetInstance().ApplyDestroyShipItem((short)shiphouse.curSelectShip.id);
    }

    /// <summary>
    /// 确定报废
    /// </summary>
    public void SureToDestroy() {
        //如果只剩余一个船只返回不让其销毁
        if (warshipController.GetWarshipList(true).Count > 1) {
            // Before the scrap request, this ship's god-bless record, if present, has all its
            // stats and counters set to zero.
            if (godBlessController.shipDataList.ContainsKey((short)shiphouse.curSelectShip.id)) {
                godBlessController.shipDataList[(short)shiphouse.curSelectShip.id].atk = 0;
                godBlessController.shipDataList[(short)shiphouse.curSelectShip.id].arm = 0;
                godBlessController.shipDataList[(short)shiphouse.curSelectShip.id].crit = 0;
                godBlessController.shipDataList[(short)shiphouse.curSelectShip.id].resistCrit = 0;
                godBlessController.shipDataList[(short)shiphouse.curSelectShip.id].blessPoint = 0;
                godBlessController.shipDataList[(short)shiphouse.curSelectShip.id].strengthCount = 0;
            }

            MusicManager.instance.Play(AudioConfig.UI_ClickShipItem_BT);
            ShipHouseAction.GetInstance().ApplyDestroy((short)shiphouse.curSelectShip.id);
        } else {
            // When only one ship remains, nothing is sent and a tip is shown. The scrap window is
            // closed in both cases.
            TipManager.GetInstance().ShowTip(16015);
        }
        DestoryWin.SetActive(false);
    }

    /// <summary>
    /// 刷新报废界面
    /// </summary>
    public void RefreshDestroy() {
        int soul = 0;
        DestroyShipItem.SetItemValue(shiphouse.curSelectShip);

        foreach (Currency currency in shiphouse.DestroyCurrencyList) {
            switch (currency.type) {
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    label_dColor.text = "x" + Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.GOLD:
                    label_dGold.text = "x" + Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.OIL:
                    label_dOil.text = "x" + Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    label_dPart.text = "x" + Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.STEEL:
                    label_dIron.text = "x" + Currency.ToChineseK(currency.restAmount);
                    break;
                case Currency.CURRENCY_TYPE.SailorSoul:
                    label_dSoul.text = "x" + Currency.ToChineseK(currency.restAmount);
                    soul = currency.restAmount;
                    break;
            }
        }

        for (int i = 0; i < DesGoodsList.Count; i++) {
            DesGoodsList[i].SetItemValue(null);
        }
        // Slot i gets DestroyItemList[i], or null past the end of the list. With 4 slots and 2
        // items, slots 2 and 3 are emptied, and items beyond the slot count are not shown.
        for (int i = 0; i < DesGoodsList.Count; i++) {
            if (i < shiphouse.DestroyItemList.Count) {
                DesGoodsList[i].SetItemValue(shiphouse.DestroyItemList[i]);
            } else {
                DesGoodsList[i].SetItemValue(null);
            }
        }

        if (shiphouse.destoryBackpackData != null && shiphouse.destoryBackpackData.num > 0) {
            destoryPieceItem.gameObject.SetActive(true);
            destoryPieceItem.SetItemValue(shiphouse.destoryBackpackData);
        } else {
            destoryPieceItem.gameObject.SetActive(false);
        }

        if (SoulObj) {
            if (soul > 0) {
                SoulObj.SetActive(true);
            } else {
                SoulObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 主舰船展示页面
    /// </summary>
    public void OnShowShipHouse() {
        state = ShipHouseState.House;
        fleetObj.SetActive(false);
        shipRefit.SetActive(false);
        if (captainObj.activeSelf) {
            StartCoroutine(HideCaptain());
        } else if (allSailorsItemGroup.gameObject.activeSelf) {
            StartCoroutine(HideSailor());
        }
    }

    /// <summary>
    /// Returns at once if the animation is already playing, so repeated clicks do not restart it.
    /// Otherwise it waits for the hide clip to finish, then deactivates the view and redraws.
    /// </summary>
    private IEnumerator HideCaptain() {
        Animation ani = captainObj.GetComponent<Animation>();

        if (ani.isPlaying) {
            yield break;
        }
        ani.Play("ShipHouse_HideCaptain");

        while (ani.isPlaying) {
            yield return 1;
        }
        captainObj.SetActive(false);
        Refresh();
    }

    /// <summary>
    /// Same pattern as HideCaptain, applied to the sailor list.
    /// </summary>
    private IEnumerator HideSailor() {
        Animation ani = allSailorsItemGroup.GetComponent<Animation>();

        if (ani.isPlaying) {
            yield break;
        }
        ani.Play("ShipHouse_HideSailor");

        while (ani.isPlaying) {
            yield return 1;
        }
        allSailorsItemGroup.gameObject.SetActive(false);
        Refresh();
    }

    /// <summary>
    /// Wraps around at the end. With 3 ships and index 2, the next is index 0. If the current ship
    /// is not in the list, IndexOf gives -1, and the next ship is index 0.
    /// </summary>
    public void OnShowNextShip() {
        AbsWarshipList shipList = warshipController.GetWarshipList(true);
        int index = shipList.IndexOf(shiphouse.curSelectShip);
        if (index + 1 < shipList.Count) {
            shiphouse.curSelectShip = shipList[index + 1];
        } else {
            shiphouse.curSelectShip = shipList[0];
        }
        StartCoroutine(ShipObject.GetInstance().SetShipObj(shiphouse.curSelectShip, true));
        Refresh();
    }

    /// <summary>
    /// Wraps around at the start. From index 0 with 3 ships it goes to index 2. A ship missing from
    /// the list gives -1, then -2, so the last ship is chosen.
    /// </summary>
    public void OnShowLastShip() {
        AbsWarshipList shipList = warshipController.GetWarshipList(true);
        int index = shipList.IndexOf(shiphouse.curSelectShip);
        if (index - 1 >= 0) {
            shiphouse.curSelectShip = shipList[index - 1];
        } else {
            shiphouse.curSelectShip = shipList[shipList.Count - 1];
        }
        StartCoroutine(ShipObject.GetInstance().SetShipObj(shiphouse.curSelectShip, true));

        Refresh();
    }

    public void DeleteSailor() {
        allSailorsItemGroup.sailorDetailItem.OnDeleteSailor();
    }

    #region 对比
    public void ShowCompareCaptain() {
        // The compare item gets shiphouse.compareCaptain and shows it as the show-compare clip
        // plays on the captain view.
        captainObj.GetComponent<Animation>().Play("ShipHouse_ShowCompare");
        compareItem.gameObject.SetActive(true);
        compareItem.SetItemValue(shiphouse.compareCaptain);
    }

    public void OnCloseCompareCaptain() {
        captainObj.GetComponent<Animation>().Play("ShipHouse_HideCompare");
    }
    #endregion


    #region 舰船显示
    public void OnShowSailorCaptain() {
        isShowShip = false;
    }

    public void OnShowWarship() {
        isShowShip = true;
    }

    #endregion

    #region 船员批量强化
    /// <summary>
    /// With no sailor in position in either cabin, a tip is shown. Otherwise the request is sent
    /// only if some non-null sailor is below the player's level; the gunner cabin is checked first
    /// and the seaman cabin only if needed. At player level 30, gunners at 30 and 30 plus a seaman
    /// at 28 allow the request.
    /// </summary>
    public void OnAutoUpgradeSailors() {
        int inPositionSailorCount = shiphouse.curSelectShip.gunnerCabin.GetInPositionSailorCount() + shiphouse.curSelectShip.seamanCabin.GetInPositionSailorCount();
        if (inPositionSailorCount < 1) {
            TipManager.GetInstance().ShowTip(65036);
        } else {
            SailorList gunSailorList = shiphouse.curSelectShip.gunnerCabin.GetSailorList();

            SailorList seaSailorList = shiphouse.curSelectShip.seamanCabin.GetSailorList();

            bool isCanLevel = false;
            for (int i = 0; i < gunSailorList.Count; i++) {
                if (gunSailorList[i] != null) {
                    if (gunSailorList[i].currentLv < GameManager.GetInstance().GetPlayer().level) {
                        isCanLevel = true;
                        break;
                    }
                }
            }
            if (!isCanLevel) {
                for (int i = 0; i < seaSailorList.Count; i++) {
                    if (seaSailorList[i] != null) {
                        if (seaSailorList[i].currentLv < GameManager.GetInstance().GetPlayer().level) {
                            isCanLevel = true;
                            break;
                        }
                    }
                }
            }
            if (isCanLevel) {
                SailorAction.GetInstance().ApplyAutoUpdateSailors(shiphouse.curSelectShip.id);
            } else {
                TipManager.GetInstance().ShowTip(29010);
            }
        }

    }

    /// <summary>
    /// Opens the auto-upgrade detail; Refresh then refreshes it because it is now active.
    /// </summary>
    public void ShowAutoUpgradeSailorDetail() {
        sailorAutoUpgradeDetail.gameObject.SetActive(true);
        Refresh();
    }
    #endregion

    #region 筛选
    public void OnOpenShipFilter() {
        shipFilterObj.SetActive(true);
    }

    /// <summary>
    /// Closing the filter redraws, so the list reflects the changed toggles.
    /// </summary>
    public void OnCloseShipFilter() {
        shipFilterObj.SetActive(false);
        Refresh();
    }


    private BattleController battleController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }

    /// <summary>
    /// Returns a new list of the non-null ships that pass both the star and the nation check, in
    /// their input order; the input list is not changed.
    /// </summary>
    public AbsWarshipList FilterShip(AbsWarshipList shipList) {
        AbsWarshipList list = new AbsWarshipList();
        for (int i = 0; i < shipList.Count; i++) {
            AbsWarship warship = shipList[i];
            if (warship != null && CheckStar(warship.warshipInfo.lv) && CheckNation(warship.warshipInfo.nationality)) {
                list.Add(warship);
            }
        }

        return list;
    }

    /// <summary>
    /// Maps lv 0 to 5 onto the six star toggles. Any other lv fails, for example lv 6.
    /// </summary>
    private bool CheckStar(int star) {
        switch (star) {
            case 0:
                if (noStar.value) {
                    return true;
                } else {
                    return false;
                }
            case 1:
                if (oneStar.value) {
                    return true;
                } else {
                    return false;
                }
            case 2:
                if (twoStar.value) {
                    return true;
                } else {
                    return false;
                }
            case 3:
                if (threeStar.value) {
                    return true;
                } else {
                    return false;
                }
            case 4:
                if (fourStar.value) {
                    return true;
                } else {
                    return false;
                }
            case 5:
                if (fiveStar.value) {
                    return true;
                } else {
                    return false;
                }
            default:
                return false;
        }
    }

    private bool CheckNation(int nationId) {
        // Only the low byte of nationId is used, so 256 is treated the same as 0. Nations outside
        // the five toggles fail.
        switch ((NationType)(byte)nationId) {
            case NationType.USA:
                if (toggleUS.value) {
                    return true;
                } else {
                    return false;
                }
            case NationType.UK:
                if (toggleUK.value) {
                    return true;
                } else {
                    return false;
                }
            case NationType.GERMANY:
                if (toggleNazi.value) {
                    return true;
                } else {
                    return false;
                }
            case NationType.JAPAN:
                if (toggleJP.value) {
                    return true;
                } else {
                    return false;
                }
            case NationType.RUSS:
                if (toggleRus.value) {
                    return true;
                } else {
                    return false;
                }
            default:
                return false;
        }
    }
    #endregion

    /// <summary>
    /// When reform is open, a player below the level in open info 31 gets a floating notice and
    /// nothing else. At or above the level in open info 33, ships with lv 2 or more first request
    /// news. The reform panel is then shown and refreshed.
    /// </summary>
    public void OnReform() {

        FunctionShieldState reform = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.WarShipReform);
        if (reform == FunctionShieldState.Open) {

            ConstructionOpenInfo info2 = ConstructionPool.GetOpenInfo(31);
            if (GameManager.GetInstance().GetPlayer().level < info2.lv) {
                TipManager.GetInstance().ShowFloatTip(info2.notice);
                return;
            }

            ConstructionOpenInfo newsInfo = ConstructionPool.GetOpenInfo(33);
            if (GameManager.GetInstance().GetPlayer().level >= newsInfo.lv) {
                if (shiphouse.curSelectShip.warshipInfo.lv >= 2) {
                    GodBlessAction.GetInstance().ApplyGetNews((short)shiphouse.curSelectShip.id);
                }
            }

            PanelManager.GetInstance().ShowPanel(Config.WarshipReformPanel, true, false);
            PanelManager.GetInstance().RefrushPanel(Config.WarshipReformPanel);
        } else {
            TipManager.GetInstance().ShowTip(50013);
        }
    }

    private OfficerHandler captainController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }

    private void ResetToggles() {
        noStar.value = true;
        oneStar.value = true;
        twoStar.value = true;
        threeStar.value = true;
        fourStar.value = true;
        fiveStar.value = true;
        toggleUS.value = true;
        toggleUK.value = true;
        toggleNazi.value = true;
        toggleJP.value = true;
        toggleRus.value = true;

        // The Rus toggle is visible only in the Russian and Europe areas. It is set on above in
        // every area, so those ships still pass the filter where it is hidden.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe) {
            toggleRus.gameObject.SetActive(true);
        } else {
            toggleRus.gameObject.SetActive(false);
        }

    }

    #region 私有
    /// <summary>
    /// The direct cast here throws if the handler has another type, unlike the "as" lookups, which
    /// return null.
    /// </summary>
    private ShipHouseController shiphouse {
        get {
            return (ShipHouseController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse));
        }
    }

    private GuideController guideController {
        get {
            return (GuideController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE));
        }
    }

    private WarshipController warShipController {
        get {
            return (WarshipController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP));
        }
    }

    private ShipBluePrintsController bluePrintsController {
        get {
            return (ShipBluePrintsController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints));
        }
    }

    private GodBlessController godBlessController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GodBless) as GodBlessController;
        }
    }

    #endregion
}
