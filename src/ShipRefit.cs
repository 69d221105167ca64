/*
 * Drives the refit view for the ship-house controller's current ship. Init loads the item prefabs,
 * creates one UnitItem under each slot in unitPosList and initialises the detail item. Refresh,
 * also reached through SetItemValue, fills those slots from the current ship's units and refreshes
 * the detail item while it is active. PreShip and NextShip step the current selection through the
 * warship list and ask the panel manager to redraw.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipRefit : MonoBehaviour,IItemValue {
    public UnitDecorator curUnit;
    public UnitSystemType curSystemType = UnitSystemType.ARTILLERY;
    public UnitType curUnitType = UnitType.MAINGUN;
    public UIGrid unitGrid;
    public UnitDetailedItem unitDetailedItemItem;

    private GameObject unitTypeItemPrb;
    private GameObject unitItemPrb;
    private GameObject unitSystemTypeItemPrb;
    private GameObject timeLabelItemPrb;

    public List<GameObject> unitPosList;
    private List<UnitItem> unit_List = new List<UnitItem>();

    ShipHouseController shipHouseController
    {
        get
        {
            return ((ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse));
        }
    }
    /// <summary>
    /// Must run before Refresh. unitPosList needs at least one slot, because guide slots 10 and 16
    /// read unit_List[0].
    /// </summary>
    public void Init()
    {
        unitTypeItemPrb = ResManager.LoadExist(Config.ComponentItemPath + ShipHouseUrl.UnitTypeItem) as GameObject;
        unitItemPrb = ResManager.LoadExist(Config.ComponentItemPath + ShipHouseUrl.UnitItem) as GameObject;
        unitSystemTypeItemPrb = ResManager.LoadExist(Config.ComponentItemPath + ShipHouseUrl.UnitSystemTypeItem) as GameObject;
        timeLabelItemPrb = ResManager.LoadExist(Config.ComponentItemPath + ShipHouseUrl.TimeLabelForShipHouseItem) as GameObject;

        for (int i = 0; i < unitPosList.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(unitPosList[i], unitItemPrb);
            unit_List.Add(obj.GetComponent<UnitItem>());
        }

        //指引
        ShipHousePanel.instance.GuideBtn_list[10] = unit_List[0].gameObject;
        ShipHousePanel.instance.GuideBtn_list[16] = unit_List[0].Btn_SpeedUp;

        unitDetailedItemItem.Init();
    }
    /// <summary>
    /// The argument is ignored; all data comes from the controller's curSelectShip.
    /// </summary>
    public void SetItemValue(object item)
    {
        Refresh();
    }

    public void Refresh()
    {
        RefreshUnit();
        RefreshTimeLabel();
        if(unitDetailedItemItem.gameObject.activeSelf)
        {
            unitDetailedItemItem.Refresh();
        }

    }
    public void RefreshUnitType()
    { 
    }
    public void RefreshUnit()
    {
        // Requires a current ship. Slots past its unit count are filled with null, so 6 slots and
        // 4 units leave the last two empty.
        List<UnitDecorator> unitList = shipHouseController.curSelectShip.GetUnitCollection().GetAllUnit();

        
        for (int i = 0; i < unit_List.Count; i++)
        {
            // Each slot receives a back reference to this view before it is filled.
            unit_List[i].SetShipRefit(this);
            if (i < unitList.Count)
            {
                unit_List[i].SetItemValue(unitList[i]);
            }
            else
            {
                unit_List[i].SetItemValue(null);
            }
            
        }
    }

    public void RefreshUnitSystemType()
    {
        
    }
    public void RefreshTimeLabel()
    {
        int runCount = shipHouseController.RuningTimeList.Count + shipHouseController.WaitingTimeList.Count;
        List<UnitDecorator> unitList = shipHouseController.GetAllUnit();
    }

    public object GetItemValue()
    {
        return null;
    }

    public void PreShip()
    {
        WarshipController wc = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);

        // IndexOf gives -1 when the current ship is absent. At -1 or 0 the selection stays put.
        int index = wc.GetWarshipList(true).IndexOf(shipHouseController.curSelectShip);

        if (index > 0)
        {
            shipHouseController.SetCurShip(wc.GetWarshipList(true)[(index - 1)], true);
        }
        // Redraws even when the selection did not move.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void NextShip()
    {
        WarshipController wc = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        int index = wc.GetWarshipList(true).IndexOf(shipHouseController.curSelectShip);
        // At the last index nothing changes. An index of -1 moves the selection to the first ship.
        if (index < wc.GetWarshipList(true).Count - 1)
        {
            shipHouseController.SetCurShip(wc.GetWarshipList(true)[(index + 1)], true);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

}
