/*
 * Draws one captain row in the ship house and handles its actions: assign, unassign, fire and
 * compare. Refresh fills the name, level, score, icon, border, stars and ship line from the
 * captain, or resets them to blanks and zeros when the captain is null. Assign and unassign go
 * through ShipHouseAction and firing goes through OfficerAction. The chosen comparison captain is
 * stored on ShipHouseController before ShipHousePanel is asked to show it.
 */
using UnityEngine;

public class ShiphouseCaptainItem : MonoBehaviour, IItemValue
{
    public UILabel labName;
    public UILabel labLv;
    public UILabel labPingfen;
    public CaptainIcon captainIcon;
    public GameObject buttonShangRen;
    public GameObject buttonXieRen;
    public UILabel labShip;
    public GameObject shipObj;
    public UISprite spriteBg;
    public System.Collections.Generic.List<GameObject> starList;

    Officer captain;
    Vector3 initPos;

    private ShipHouseController shiphouseController { get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); } }
    private OfficerHandler captainController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; } }

    void Awake()
    {
    }

    public void SetItemValue(object item)
    {
        captain = (Officer)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return captain;
    }

    /// <summary>
    /// The unassign button and the ship line appear only when the captain is on a ship; no assign
    /// button is toggled here.
    /// </summary>
    public void Refresh()
    {
        if (captain != null)
        {
            labName.text = captain.officerInfo.name;
            labLv.text = "LV" + captain.level;
            labPingfen.text = captain.officerInfo.captainScore.ToString();
            captainIcon.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv);
            if (captain.ship != null)
            {
                shipObj.SetActive(true);
                labShip.text = Config.GetColorFormLv(captain.ship.warshipInfo.lv) + captain.ship.shipName;
                buttonXieRen.SetActive(true);
            }
            else
            {
                shipObj.SetActive(false);
                buttonXieRen.SetActive(false);
            }
            spriteBg.spriteName = Config.GetBorderSpriteName(captain.officerInfo.quality, true);
            // Shows the first promotionStarlv stars and hides the rest.
            for (int i = 0; i < starList.Count; i++)
            {
                if (i < captain.promotionStarlv)
                {
                    starList[i].SetActive(true);
                }
                else
                {
                    starList[i].SetActive(false);
                }
            }
        }
        else
        {
            labName.text = string.Empty;
            labLv.text = "LV0";
            labPingfen.text = "0";
            spriteBg.spriteName = string.Empty;
            captainIcon.SetValue(null, 0, 1);
            for (int i = 0; i < starList.Count; i++)
            {
                starList[i].SetActive(false);                
            }            
        }
    }

    /// <summary>
    /// Same nationality rule as the officer list row, and tmpShip again keeps the captain's current
    /// ship, possibly null, before the request. Unlike that row, this one leaves the list open.
    /// </summary>
    public void ShangRen()
    {
        if (captain.officerInfo.nationality != shiphouseController.curSelectShip.GetWarshipInfo().nationality)
        {
            TipManager.GetInstance().ShowTip(GameTipType.NATIONALITY_IS_DIFF);
        }
        else
        {
            shiphouseController.tmpShip = captain.ship;
            ShipHouseAction.GetInstance().EquipCaptain((short)shiphouseController.curSelectShip.id, captain.id);
        }        
    }

    public void XiaRen()
    {
        ShipHouseAction.GetInstance().UnEquipCaptain((short)captain.ship.id, captain.id);
    }

    /// <summary>
    /// Replaces SelectCapList with just this captain, so the handler's selection matches the single
    /// id being sent.
    /// </summary>
    public void FireBtnMethod()
    {
        var ids = new System.Collections.Generic.List<int>();
        ids.Add(captain.id);        
        captainController.SelectCapList.Clear();
        captainController.SelectCapList.Add(captain);
        OfficerAction.GetInstance().ApplyFireCapForGoods(ids);
    }

    /// <summary>
    /// Stores the captain to compare, then asks the ship house panel, if open, to show the
    /// comparison.
    /// </summary>
    public void OnCompareCaptain()
    {
        shiphouseController.compareCaptain = captain;
        var shippanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        if (shippanel != null)
        {            
            shippanel.ShowCompareCaptain();
        }
    }
}
