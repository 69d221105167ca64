/*
 * Lists the warship convert entries for the star tab picked by seven toggles. Refresh runs
 * CheckList to rebuild tmpList, pageId, selectStar and spriteName, then redraws the item pool,
 * page count, finish counters, the open detail's cost list, the red points and the seventh tab.
 * ShowBuildDetail stores the chosen entry, and the build handlers send its blueMapId through the
 * controller. The exchange section works from the controller's curSelectShipID. Init must run
 * before GetInstance returns the panel and before the pools are refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerBlueMapPanel : BasePanel {
    public UILabel labPageNum;
    public UILabel labTotalFinish;
    public UILabel labFinish;

    public UIToggle toggle0;
    public UIToggle toggle1;
    public UIToggle toggle2;
    public UIToggle toggle3;
    public UIToggle toggle4;
    public UIToggle toggle5;
    public UIToggle toggle6;
    public List<GameObject> toggleRedPointList; 

    public UIGrid grid;
    public UISprite spritePage;
    public GameObject buildTipObj;
    public UIGrid buyCurrencyGrid;
    public GameObject WarshipConvertRedPoint;
    public GameObject WarshipBattleRedPoint;
    public GameObject WarshipDrawMapRedPoint;
    public UIPanel itemPanel;

    public AircraftCarrierExchange AircraftCarrier;
    public GameObject AircraftCarrierBtn;


    private UIItemListPool buyCurrencyListPool = new UIItemListPool();
    private List<WarshipConvertData> tmpList = new List<WarshipConvertData>();
    private ushort pageId;   //碎片Id
    private byte selectStar; //当前选择的战舰星级
    /// <summary>
    /// Page sprite for the current tab. Like pageId, it keeps its previous value when the selected
    /// star has no entries.
    /// </summary>
    private string spriteName;
    private UIItemListPool blueMapItemPool = new UIItemListPool();
    private WarshipConvertData selecConvertData;
    /// <summary>
    /// Scroll position and clip offset captured in Awake, which ResetPanel restores to scroll the
    /// list back to its start.
    /// </summary>
    private Vector3 initPos;
    private Vector2 initOffset;

    private static ManagerBlueMapPanel instance;

    private ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }
    private BackpackController backpackControler
    {
        get { return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack); }
    }
    BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }

    /// <summary>
    /// Gives 7 only when the controller has convert data for star 6 and the AircraftCarrier
    /// function is Open, otherwise 6. It sets both toggle6's visibility and how many
    /// toggleRedPointList entries are touched, so that list needs seven entries in the 7 case.
    /// </summary>
    private int starCount
    { get
        {
            List<WarshipConvertData> warshipConvertData = shipFactoryController.GetWarshipConvertData(6);
            FunctionShieldState aircraftCarrierState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.AircraftCarrier);
            if (warshipConvertData.Count > 0 && aircraftCarrierState == FunctionShieldState.Open)
                return 7;
            else
                return 6;
        }
        }

    /// <summary>
    /// Captures the panel's resting position before any scrolling, so ResetPanel has a baseline.
    /// </summary>
    void Awake()
    {
        initPos = itemPanel.transform.localPosition;
        initOffset = itemPanel.clipOffset;

      
    }

    /// <summary>
    /// Binds both pools to their grids and publishes the static instance; until this runs,
    /// GetInstance returns null.
    /// </summary>
    public override IEnumerator Init()
    {
        blueMapItemPool.Init(Config.FactoryBlueMapItem, 1, grid.gameObject);
        buyCurrencyListPool.Init(Config.CurrencyOrItem, 5, buyCurrencyGrid.gameObject);
        AircraftCarrier.Init();

        instance = this;
        return base.Init();
    }

    public static ManagerBlueMapPanel GetInstance()
    {
        return instance;
    }
    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    /// <summary>
    /// CheckList must run first because every label and the pool below read the fields it sets.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        CheckList();
        blueMapItemPool.Refresh(tmpList, "SetItemValue", string.Empty);
       
        BackpackData backpackData = backpackController.GetData(pageId);
        if (backpackData != null)
        {
            labPageNum.text = backpackData.num.ToString();
        }
        else
        {
            labPageNum.text = "0";
        }
        // Finished blueprints across all stars over the total entry count; the line below counts
        // only the selected star against tmpList.
        labTotalFinish.text = shipFactoryController.GetTotalFinishBlueMapCount() + "/" + shipFactoryController.GetWarshipConvertDataList().Count;
        labFinish.text = shipFactoryController.GetFinishBlueMapCount(selectStar) + "/" + tmpList.Count;
       
        spritePage.spriteName = spriteName;
      
        //如果正在开启详细信息，那么刷新
        if (buildTipObj.activeSelf && selecConvertData != null)
        {
            List<Currency> itemList = selecConvertData.warshipConvertInfo.GetCurrencyList();
            buyCurrencyListPool.Refresh(itemList, "SetItem", string.Empty);
        }
        RefreshToggleRedPoint();
        if (WarshipConvertRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointWarshipConvert())
            {
                WarshipConvertRedPoint.SetActive(true);
            }
            else
            {
                WarshipConvertRedPoint.SetActive(false);
            }
        }
        if (WarshipBattleRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointShipFactory())
            {
                WarshipBattleRedPoint.SetActive(true);
            }
            else
            {
                WarshipBattleRedPoint.SetActive(false);
            }
        }
        if (WarshipDrawMapRedPoint)
        {
            if (shipFactoryController.IsNeedRedPointDrawBlueMap())
            {
                WarshipDrawMapRedPoint.SetActive(true);
            }
            else
            {
                WarshipDrawMapRedPoint.SetActive(false);
            }
        }
        // The seventh tab is hidden whenever starCount is 6.
        if (starCount > 6)
            toggle6.gameObject.SetActive(true);
        else
            toggle6.gameObject.SetActive(false);

        AircraftCarrier.Refresh();
    }

    /// <summary>
    /// Stores the entry before activating the detail, so the Refresh it triggers passes the check
    /// for an open detail and fills the cost list.
    /// </summary>
    public void ShowBuildDetail(WarshipConvertData warshipConvertData)
    {
        selecConvertData = warshipConvertData;
        buildTipObj.SetActive(true);
        Refresh();
    }

    public void OnCloseDetail()
    {
        buildTipObj.SetActive(false);
    
    }

    /// <summary>
    /// Needs ShowBuildDetail to have set selecConvertData. When UseAllCurrency returns true,
    /// BuildShip sends the request with flag 0; the gameObject and the name "BuildShipByDim" are
    /// also passed, and that method sends the same request with flag 1.
    /// </summary>
    public void OnBuildShip()
    {
        if (currencyController.UseAllCurrency(selecConvertData.warshipConvertInfo.GetCurrencyList(), gameObject, "BuildShipByDim"))
        {
            BuildShip();
        }
    }
    public void OnShowFactory()
    {
        PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel);
    }
    public void OnDrawMap()
    {
        PanelManager.GetInstance().ShowPanel(Config.DrawBlueMapPanel); 
    }
    /// <summary>
    /// Both build paths close the detail before calling ApplyBuildShip, differing only in the flag
    /// byte, 0 here and 1 in BuildShipByDim.
    /// </summary>
    public void BuildShip()
    {
        buildTipObj.SetActive(false);
        shipFactoryController.ApplyBuildShip(selecConvertData.blueMapId, 0);
    }
    public void BuildShipByDim()
    {
        buildTipObj.SetActive(false);
        shipFactoryController.ApplyBuildShip(selecConvertData.blueMapId, 1);
    }
    /// <summary>
    /// A tab change scrolls the list back to its start, then redraws it for the newly selected
    /// star.
    /// </summary>
    public void OnCheckList()
    {
        ResetPanel();
        Refresh();
    }

    public void ShowAircraftCarrier()
    {
        AircraftCarrier.Show();
    }

    public void CloseAircraftCarrier()
    {
        AircraftCarrier.gameObject.SetActive(false);
    }

    /// <summary>
    /// The first toggle whose value is true wins, and star stays 0 if none is on. For example, with
    /// toggle3 on, star is 3 and GetWarshipConvertData(3) fills tmpList. Only star 6 shows the
    /// aircraft carrier button.
    /// </summary>
    private void CheckList()
    {
        byte star = 0;
        if (toggle0.value)
        {
            star = 0;
        }
        else if (toggle1.value)
        {
            star = 1;
        }
        else if (toggle2.value)
        {
            star = 2;
        }
        else if (toggle3.value)
        {
            star = 3;
        }
        else if (toggle4.value)
        {
            star = 4;
        }
        else if (toggle5.value)
        {
            star = 5;
        }
        else if(toggle6.value){

            star = 6;
        }
        
        tmpList = shipFactoryController.GetWarshipConvertData(star);
        selectStar = star;
        if (tmpList.Count > 0)
        {
            pageId = tmpList[0].warshipConvertInfo.needPageId;
            spriteName = tmpList[0].warshipConvertInfo.GetPageSpriteName();
        }

        if (star == 6)
        {
            AircraftCarrierBtn.SetActive(true);
        }
        else
        {
            AircraftCarrierBtn.SetActive(false);
        }
    }
    //刷新每个tab的红点
    void RefreshToggleRedPoint()
    {
        // Runs for indexes 0 to starCount-1, each red point following
        // IsNeedRedPointWarshipConvertByStar for the same index.
        for (byte i = 0; i < starCount; i++)
        {
            bool needRedpoint = shipFactoryController.IsNeedRedPointWarshipConvertByStar(i);
            toggleRedPointList[i].SetActive(needRedpoint);
        }

    }
    /// <summary>
    /// Restores the values captured in Awake.
    /// </summary>
    private void ResetPanel()
    {
        itemPanel.transform.localPosition = initPos;
        itemPanel.clipOffset = initOffset;
    }

    //战舰兑换
    public GameObject exchangeObj;
    public UILabel exchangeCount;
    public UISprite exchangeSprite;
    public UILabel exchangeLabel;

    /// <summary>
    /// Looks up the convert info for curSelectShipID three times to fill the page count, page
    /// sprite and string 7155, whose "{A}" takes warshipName.
    /// </summary>
    public void OpenExchange()
    {
        exchangeCount.text = BattleShipFactoryPool.GetWarshipConvertInfo(shipFactoryController.curSelectShipID).needPageNum.ToString();
        exchangeSprite.spriteName = BattleShipFactoryPool.GetWarshipConvertInfo(shipFactoryController.curSelectShipID).GetPageSpriteName();
        exchangeLabel.text = Config.ConfigString[7155].Replace("{A}", BattleShipFactoryPool.GetWarshipConvertInfo(shipFactoryController.curSelectShipID).warshipName);
        exchangeObj.SetActive(true);
    }
    
    public void CloseExchange()
    {
        exchangeObj.SetActive(false);
    }

    /// <summary>
    /// Sends the convert request and closes the popup at once; the reply arrives through
    /// ShipFactoryAction as message 7404.
    /// </summary>
    public void OnExchange()
    {
        shipFactoryController.ApplyConvertBlueMap(shipFactoryController.curSelectShipID);
        exchangeObj.SetActive(false);
    }
}
