/*
 * Drives the warship upgrade panel for the ship selected in the ship house controller, with five
 * tabs: reform, ship soul, god bless, awaken and equipment. The warshipReformPosition field picks
 * the tab, and RefreshPosition sets the matching toggle and content object. Refresh hides tabs
 * whose function is not open, then redraws only the active tab, mostly by delegating to a
 * sub-panel. The reform tab compares the current reform row with the next one and lists the costs.
 * It keeps those costs in currencyList and tmpBackpackData for the button handlers, which check
 * them before sending the reform or promote request. Update animates the slider toward the ship's
 * reform success points.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class WarshipReformPanel : BasePanel
{
    //改装等级
    public UILabel labCurLv;
    public UILabel labNextLv;
    //攻击力
    public UILabel labCurAtk;
    public UILabel labNextAtk;
    //生命
    public UILabel labCurHp;
    public UILabel labNextHp;
    //特殊属性
    public UILabel labCurSp;
    public UILabel labNextSp;
    //特殊属性名称
    public UILabel labSpName;
    //战船展示
    public ShipItem curShipItem;
    public ShipItem nextShipItem;
    //货币展示
    public UIGrid grid;

    /// <summary>
    /// Cost slots: the first ones take currencies in the order of the next row's currency id list,
    /// the next free slot takes the warship piece item, and the rest are hidden.
    /// </summary>
    public List<CurrencyOrItem> currencyItemList;
    public GameObject buttonReform;
    public GameObject buttonPromote;

    //多次改装滑动
    public UISlider slider;

    public UIToggle toggleShipReform;

    public UIToggle toggleShipSoul;

    public UIToggle toggleGodBless;

    public UIToggle toggleAwaken;
    public UIToggle toggleEquipment;

    public GameObject ShipReformObj;
    public GameObject ShipSoulObj;
    public GameObject GodBlessObj;
    public GameObject maxReformObj;
    public GodBlessPanel godBlessPanel;
    public WarShipSoulPanel warShipSoulPanel;
    public WarShipAwakenPanel warshipAwakenPanel;
    public WarshipEquipmentPanel equipmentPanel;
    public UIGrid  toggleGrid;

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    /// <summary>
    /// 战船控制器
    /// </summary>
    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    /// <summary>
    /// Tab shown by RefreshPosition and Refresh; defaults to the reform tab.
    /// </summary>
    public WarshipReformPosition warshipReformPosition = WarshipReformPosition.ShipReform;
    private const int sliderStep = 6;
    /// <summary>
    /// Slider value per success point, set to 0.2 in Init; 3 points give a target of 0.6.
    /// </summary>
    private float stepOffset;
    /// <summary>
    /// True while the slider is moving toward its target; set by RefreshShipReform and cleared by
    /// Update.
    /// </summary>
    private bool flag;

    /// <summary>
    /// Costs of the next reform with nonzero amounts, rebuilt by RefreshShipReform and spent by
    /// OnReform and OnPromote.
    /// </summary>
    private List<Currency> currencyList = new List<Currency>();
    /// <summary>
    /// Piece item required for the next step, or null when none is shown; Reform and Promote
    /// compare the backpack against its num.
    /// </summary>
    private BackpackData tmpBackpackData;
    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    void Update()
    {
        // The slider rises by the frame time each frame, so going from 0 to a 0.6 target takes
        // about 0.6 seconds. Once it is at or past the target, it is clamped there and the
        // animation stops.
        if (flag)
        {
            if (slider.value >= shipHouseController.curSelectShip.reformSucessPoint * stepOffset)
            {
                slider.value = shipHouseController.curSelectShip.reformSucessPoint * stepOffset;
                flag = false;
            }
            else
            {
                slider.value += Time.deltaTime;
            }


        }
    }
    public override IEnumerator Init()
    {
        // stepOffset must be set before Update computes the slider target.
        stepOffset = 0.2f;
        RefreshPosition(warshipReformPosition);

        warShipSoulPanel.Init();
        return base.Init();
    }


    public override IEnumerator Show()
    {
        // Requests the selected ship's reform success points through ShipHouseAction, with the id
        // narrowed to ushort.
        ShipHouseAction.GetInstance().ApplyWarshipReformSucessPoint((ushort)(shipHouseController.curSelectShip.id));
        warShipSoulPanel.Show();

        yield break;
    }

    /// <summary>
    /// 刷新面板内容
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        // Each tab toggle is visible only when its function state is Open.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShipSoul);
        if (state == FunctionShieldState.Open)
        {
            this.toggleShipSoul.gameObject.SetActive(true);
        }
        else
        {
            this.toggleShipSoul.gameObject.SetActive(false);
        }
        FunctionShieldState godState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GodBless);
        if (godState == FunctionShieldState.Open)
        {
            this.toggleGodBless.gameObject.SetActive(true);
        }
        else
        {
            this.toggleGodBless.gameObject.SetActive(false);
        }
        FunctionShieldState awakenState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.WarShipAwaken);
        // The awaken tab also needs the ship to be at least level 5.
        if (awakenState == FunctionShieldState.Open&&shipHouseController.curSelectShip.warshipInfo.lv>=5)
        {
            this.toggleAwaken.gameObject.SetActive(true);
        }
        else
        {
            this.toggleAwaken.gameObject.SetActive(false);
        }
        FunctionShieldState state2 = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.WARSHIP_EQUIPMENT);
        if (state2 == FunctionShieldState.Open)
        {
            this.toggleEquipment.gameObject.SetActive(true);
        }
        else
        {
            this.toggleEquipment.gameObject.SetActive(false);
        }
        // checkShipLevel is true only after RefreshPosition selected the awaken tab, so a ship
        // below level 5 there is sent back to the reform tab. CheckShipReform calls Refresh again,
        // and that recursion stops because RefreshPosition has reset the flag.
        if (this.checkShipLevel&&shipHouseController.curSelectShip.warshipInfo.lv < 5)
        {
            CheckShipReform();
        }
        RefreshPosition(warshipReformPosition);
        switch (warshipReformPosition)
        {
            case WarshipReformPosition.ShipReform:
                RefreshShipReform();
                break;
            case WarshipReformPosition.ShipSoul:
                RefreshShipSoul();
                break;
            case WarshipReformPosition.GodBless:
                RefreshGodBless();
                break;
            case WarshipReformPosition.Awaken:
                RefreshAwaken();
                break;
            case WarshipReformPosition.EQUIPMENT:
                RefreshEquipment();
                break;
        }
        // Hidden toggles leave gaps until the grid is laid out again.
        this.toggleGrid.Reposition();


    }

    /// <summary>
    /// 刷新改装内容
    /// </summary>
    public void RefreshShipReform()
    {
        // Shows current reform stats beside the next row's, sets the preview ship, picks the
        // reform or promote button and rebuilds the cost slots. It also restarts the slider
        // animation by setting flag.
        this.labSpName.text = Config.GetPropertyNameById(shipHouseController.curSelectShip.warshipInfo.reformSpecialProperty);

        this.labCurLv.text = "Lv" + shipHouseController.curSelectShip.warshipReformInfo.level.ToString();
        this.labCurAtk.text = shipHouseController.curSelectShip.warshipReformInfo.addAtk.ToString();
        this.labCurHp.text = shipHouseController.curSelectShip.warshipReformInfo.addHp.ToString();
        this.labCurSp.text = shipHouseController.curSelectShip.warshipReformInfo.addSpecialProperty.ToString();

        //多次改装效果
        flag = true;


        // A null result means there is no next row, so the ship is at the highest reform.
        WarshipReformInfo nextReformInfo = WarshipReformPool.GetWarshipReformInfo(shipHouseController.curSelectShip.warshipReformInfo.nextId);

        // Preview ship with the same id, given the next reform id so nextShipItem shows the
        // upgraded ship.
        AbsWarship nextWarship =
            this.warshipController.NewWarShip(this.shipHouseController.curSelectShip.id, null, null);
        nextWarship.reformId = shipHouseController.curSelectShip.warshipReformInfo.nextId;
        //货币
        List<byte> cList = new List<byte>();
        if (nextReformInfo != null)
        {
            
            this.labNextLv.text = "Lv" + nextReformInfo.level.ToString();
            this.labNextAtk.text = nextReformInfo.addAtk.ToString();
            this.labNextHp.text = nextReformInfo.addHp.ToString();
            this.labNextSp.text = nextReformInfo.addSpecialProperty.ToString();
            this.maxReformObj.SetActive(false);
            //判断进阶
            if (nextReformInfo.IsPromotEnabled)
            {
                this.buttonPromote.SetActive(true);
                this.buttonReform.SetActive(false);
            }
            else
            {
                this.buttonPromote.SetActive(false);
                this.buttonReform.SetActive(true);
            }
            cList = nextReformInfo.GetCurrencyIdList();
        }
        else
        {
            // At the highest reform, the next column and preview reuse the current row, so both
            // sides show the same values and neither action button is shown.
            nextWarship.reformId = shipHouseController.curSelectShip.warshipReformInfo.id;
            nextReformInfo = shipHouseController.curSelectShip.warshipReformInfo;
            this.labNextLv.text = "Lv" + nextReformInfo.level.ToString();
            this.labNextAtk.text = nextReformInfo.addAtk.ToString();
            this.labNextHp.text = nextReformInfo.addHp.ToString();
            this.labNextSp.text = nextReformInfo.addSpecialProperty.ToString();
            this.maxReformObj.SetActive(true);
            //已改装到最高级
            this.buttonPromote.SetActive(false);
            this.buttonReform.SetActive(false);
        }

        //战船展示
        this.curShipItem.SetItemValue(shipHouseController.curSelectShip);
        this.nextShipItem.SetItemValue(nextWarship);
        //货币
        currencyList.Clear();
        // Clearing both cost holders stops costs from a previous ship or level reaching the button
        // handlers.
        tmpBackpackData = null;
        for (int i = 0; i < currencyItemList.Count; i++)
        {
            if (i < cList.Count)
            {
                // Amounts are read from the next row's amount list at the same index as the id; a
                // zero amount hides the slot and leaves it out of currencyList.
                if (nextReformInfo.GetCurrencyNumList()[i] == 0)
                {
                    currencyItemList[i].gameObject.SetActive(false);
                    continue;
                }

                currencyItemList[i].gameObject.SetActive(true);

                Currency currency = new Currency();
                currency.type = (Currency.CURRENCY_TYPE) cList[i];
                currency.restAmount = nextReformInfo.GetCurrencyNumList()[i];
                currencyItemList[i].SetItem(currency);

                currencyList.Add(currency);
            }

            else if (tmpBackpackData == null && nextReformInfo.needPageNum != 0&& !nextReformInfo.Equals(shipHouseController.curSelectShip.warshipReformInfo))
            {
                // The piece slot is filled at most once, and only when the next row needs pieces
                // and is not the current row itself, as it is at the highest reform. With two
                // currencies and four slots, slots 0 and 1 show currencies, slot 2 the piece and
                // slot 3 is hidden.
                currencyItemList[i].gameObject.SetActive(true);
                // The piece id follows the next row's star level, except for LCARRIER ships, which
                // use a fixed item id.
                int pieceId = Config.GetWarshipPieceId(nextReformInfo.warshipStar);
                //大青花免棋子进阶
                if (shipHouseController.curSelectShip.warshipInfo.typeId == WarshipType.LCARRIER)
                {
                    pieceId = 2709;
                }
                BackpackData backpackData = BackpackDataFactory.CreatProp(pieceId);
                // num here is the required count, not the count owned.
                backpackData.num = nextReformInfo.needPageNum;
                currencyItemList[i].SetItem(backpackData);

                tmpBackpackData = backpackData;
            }
            else
            {
                currencyItemList[i].gameObject.SetActive(false);
            }
            // The grid is laid out again after each slot changes.
            grid.Reposition();
        }
    }
    /// <summary>
    /// The other four tabs redraw through their sub-panels.
    /// </summary>
    public void RefreshShipSoul()
    {
        this.warShipSoulPanel.Refresh();
    }

    public void RefreshGodBless()
    {
        this.godBlessPanel.Refresh();
    }
    public void RefreshAwaken()
    {
        this.warshipAwakenPanel.Refresh();
    }
    public void RefreshEquipment()
    {
        this.equipmentPanel.Refresh();
    }

    /// <summary>
    /// 改装
    /// </summary>
    public void OnReform()
    {


        // Sends the reform request, with the last argument false, only when UseAllCurrency accepts
        // currencyList.
        if (currencyController.UseAllCurrency(currencyList, gameObject, "Reform"))
        {

            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id,
                false, false);
        }

    }

    /// <summary>
    /// Checks the piece cost against the backpack and sends the reform request with the last
    /// argument true. With no piece cost the request goes out at once. Otherwise the owned count
    /// must reach the required count: needing 10 while owning 7 shows tip 16024 and sends nothing.
    /// </summary>
    public void Reform()
    {
        BackpackData tmpBack = null;
        if (tmpBackpackData != null)
        {
            tmpBack = backpackController.GetData(tmpBackpackData.id);
        }

        if (tmpBackpackData == null)
        {
            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id,
            false, true);
        }
        else
        {
            if (tmpBack != null && tmpBack.num >= tmpBackpackData.num)
            {
                ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id,
                    false, true);
            }
            else
            {
                TipManager.GetInstance().ShowTip(16024);
            }
        }

    }

    /// <summary>
    /// 进阶
    /// </summary>
    public void OnPromote()
    {
        // Same as OnReform but with the first request argument true.
        if (currencyController.UseAllCurrency(currencyList, gameObject, "Promote"))
        {
            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id,
                true, false);
        }

    }

    /// <summary>
    /// Same check as Reform, sending the request with both arguments true.
    /// </summary>
    public void Promote()
    {
        BackpackData tmpBack = null;
        if (tmpBackpackData != null)
        {
            tmpBack = backpackController.GetData(tmpBackpackData.id);
        }

        if (tmpBackpackData == null)
        {
            ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id,
            true, true);
        }
        else
        {
            if (tmpBack != null && tmpBack.num >= tmpBackpackData.num)
            {
                ShipHouseAction.GetInstance().ApplyWarshipReform(shipHouseController.curSelectShip.id,
                    true, true);
            }
            else
            {
                TipManager.GetInstance().ShowTip(16024);
            }
        }
    }

    /// <summary>
    /// 帮助
    /// </summary>
    public void OnHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.WarshipReform);
    }

    /// <summary>
    /// Clears every toggle, hides every content object and resets checkShipLevel before enabling
    /// one tab. The switch reads the field warshipReformPosition, and each call in this class
    /// passes that field as the argument.
    /// </summary>
    public void RefreshPosition(WarshipReformPosition position)
    {
        this.toggleShipReform.value = false;
        this.toggleShipSoul.value = false;
        this.toggleGodBless.value = false;
        this.toggleAwaken.value = false;
        this.toggleEquipment.value = false;

        this.warshipAwakenPanel.gameObject.SetActive(false);
        this.equipmentPanel.gameObject.SetActive(false);
        this.ShipReformObj.SetActive(false);
        this.ShipSoulObj.SetActive(false);
        this.GodBlessObj.SetActive(false);
        this.checkShipLevel = false;
        switch (warshipReformPosition)
        {
            case WarshipReformPosition.ShipReform:
                this.toggleShipReform.value = true;
                this.ShipReformObj.SetActive(true);
                break;
            case WarshipReformPosition.ShipSoul:
                this.toggleShipSoul.value = true;
                this.ShipSoulObj.SetActive(true);
                break;
            case WarshipReformPosition.GodBless:
                this.toggleGodBless.value = true;
                this.GodBlessObj.SetActive(true);
                break;
            case WarshipReformPosition.Awaken:
                // Only the awaken tab sets checkShipLevel, which makes the next Refresh check the
                // ship level.
                this.checkShipLevel = true;
                this.toggleAwaken.value = true;
                this.warshipAwakenPanel.gameObject.SetActive(true);
                 break;
            case WarshipReformPosition.EQUIPMENT:
                this.toggleEquipment.value = true;
                this.equipmentPanel.gameObject.SetActive(true);
                break;
        }
    }
    bool checkShipLevel = false;
    public void CheckShipReform()
    {
        warshipReformPosition = WarshipReformPosition.ShipReform;
        RefreshPosition(warshipReformPosition);
        Refresh();
    }
    public void CheckShipSoul()
    {
        warshipReformPosition = WarshipReformPosition.ShipSoul;
        RefreshPosition(warshipReformPosition);
        Refresh();
    }
    public void CheckGodBless()
    {
        
        // God bless opens at the level of construction open info 33; below it, a float tip with
        // that info's notice is shown and the tab stays unchanged.
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo(33);
        if (GameManager.GetInstance().GetPlayer().level >= info.lv)
        {
            // News for the ship is requested through GodBlessAction, with the id narrowed to
            // short, before the tab switches.
            GodBlessAction.GetInstance().ApplyGetNews((short)shipHouseController.curSelectShip.id);
            this.warshipReformPosition = WarshipReformPosition.GodBless;
            this.RefreshPosition(this.warshipReformPosition);
            this.Refresh();
        }
        else
        {
            string tips = info.notice;
            TipManager.GetInstance().ShowFloatTip(tips);
        }
    }
    public void CheckAwaken()
    {

        this.warshipReformPosition = WarshipReformPosition.Awaken;
        this.RefreshPosition(this.warshipReformPosition);
        this.Refresh();
    }
    public void CheckEquipment()
    {
        // Equipment is gated the same way, by construction open info 38.
        ConstructionOpenInfo constructionOpenInfo = ConstructionPool.GetOpenInfo(38);
		if (GameManager.GetInstance().GetPlayer().level < constructionOpenInfo.lv) {
			TipManager.GetInstance().ShowFloatTip (constructionOpenInfo.notice);
			return;
		}

        {
            this.warshipReformPosition = WarshipReformPosition.EQUIPMENT;
            this.RefreshPosition(this.warshipReformPosition);
            this.Refresh();
        }
    }


    private CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }
}
