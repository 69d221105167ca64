/*
 * Fills a grid with ship rows chosen by five filter toggles. Refresh sets up the row pool on first
 * use and rebuilds tmpShipList from the toggles. It then hands that list to the pool, naming
 * SetItemValue, the method through which each FiltrateShipItem row receives its ship.
 */
using UnityEngine;
using System.Collections.Generic;

public class FiltrateShipItemGroup : MonoBehaviour {

    public UIToggle toggleFleet;
    public UIToggle toggleUS;
    public UIToggle toggleUK;
    public UIToggle toggleNazi;
    public UIToggle toggleJAP;

    public UIGrid grid;

    /// <summary>
    /// Holds the last list chosen by CheckShips. It stays as it was, or null before any match, when
    /// no toggle is on.
    /// </summary>
    private List<AbsWarship> tmpShipList;
    private UIItemListPool itemPool = new UIItemListPool();


    private WarshipController warshipController
    {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    private bool isInitFinish = false;

    public void Init()
    {
        itemPool.Init(Config.FiltrateShipItem, 1, grid.gameObject);
        isInitFinish = true;
    }

    public void Refresh()
    {
        if (!isInitFinish)
        {
            Init();
        }
        CheckShips();
        itemPool.Refresh(tmpShipList, "SetItemValue", string.Empty);
    }

    public void OnCheckShip()
    {
        CheckShips();
        Refresh();
    }

    public void CheckShips()
    {
        // The toggles are tested in a fixed order, so when several are on the earliest wins:
        // fleet, then USA, UK, Germany and Japan.
        if (toggleFleet.value)
        {
            tmpShipList = warshipController.GetInTeamWarShip();
        }
        else if (toggleUS.value)
        {
            tmpShipList = warshipController.GetShipListByCountry(NationType.USA);
        }
        else if (toggleUK.value)
        {
            tmpShipList = warshipController.GetShipListByCountry(NationType.UK);
        }
        else if (toggleNazi.value)
        {
            tmpShipList = warshipController.GetShipListByCountry(NationType.GERMANY);

        }
        else if (toggleJAP.value)
        {
            tmpShipList = warshipController.GetShipListByCountry(NationType.JAPAN);
        }
    }
}
