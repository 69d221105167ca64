/*
 * Shows one ship as a selectable row in a filtered list. SetItemValue stores the ship and calls
 * Refresh, which redraws the row from the ship's fields. Refresh also highlights the row when the
 * ship equals the ShipHouseController's current selection, which is looked up from the player on
 * every access. OnChecked writes this ship into that shared selection. Only when the ShipHouse
 * panel exists does it then close that screen, load the ship model and redraw this row.
 */
using UnityEngine;
using System.Collections.Generic;

public class FiltrateShipItem : MonoBehaviour, IItemValue {

    public UILabel labName;
    public UISprite sprCountry;
    public UIIcon shipIcon;
    public List<GameObject> starList;
    public GameObject selectedObj;

    private AbsWarship ship;

    public void SetItemValue(object item)
    {
        // item must be a non-null AbsWarship, because Refresh reads its fields straight away.
        ship = (AbsWarship)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return ship;
    }

    void Start()
    {
        // Until a ship is assigned, the selection marker starts hidden.
        if (ship == null)
        {
            selectedObj.SetActive(false);
        }
    }

    void Refresh()
    {
        if (shipHouseController.curSelectShip == ship)
        {
            selectedObj.SetActive(true);
        }
        else 
        {
            selectedObj.SetActive(false);
        }
        labName.text = ship.shipName;
        sprCountry.spriteName = ship.warshipInfo.GetCountrySpriteName();
        shipIcon.SetIcon<AbsWarship>(ship);
        // Stars below the ship's level are shown and the rest hidden: with lv 3 and five stars,
        // indexes 0–2 turn on and 3–4 turn off.
        for (int i = 0; i < starList.Count; i++)
        {
            if (i < ship.warshipInfo.lv)
            {
                starList[i].SetActive(true);
            }
            else 
            {
                starList[i].SetActive(false);
            }
        }
    }

    public void OnChecked()
    {
        shipHouseController.curSelectShip = ship;
        ShipHousePanel panel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        if (panel != null)
        {
            panel.OnCloseScreen();
            // The model coroutine is hosted on GameManager, so its lifetime is tied to GameManager
            // and not to this row.
            GameManager.GetInstance().StartCoroutine(ShipObject.GetInstance().SetShipObj(ship, true));
            Refresh();
        }
    }

    private ShipHouseController shipHouseController
    {
        get 
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }

}
