/*
 * Draws one officer row in a list and handles its buttons. SetItemValue fills the name, quality
 * border, icon, ship label and the assign or unassign buttons according to whether the officer has
 * a ship. It also sets the check toggle from OfficerHandler's SelectCapList, so a reused row shows
 * the current selection. Assigning and unassigning go through ShipHouseAction and close the ship
 * house captain list, and clicking the row makes its officer the ship house's current captain.
 * Optional widgets are checked for null before use.
 */
using System.Collections.Generic;
using UnityEngine;

public class OfficerItem : MonoBehaviour, IItemValue
{
    public UILabel nameLabel;
    public UILabel shipLabel;
    public UIIcon icon;
    public GameObject Select;
    public UISprite Bg;
    public GameObject State;
    public GameObject Btn_ShangRen;
    public GameObject Btn_XieRen;
    public UISprite Fam;
    public GameObject flash;
    public CaptainIcon Icon_Captain;
    public UIToggle Toggle_Check;

    //是否是选择队列
    public bool IsNeedFire = false; 

    Officer captain;
    ShipHousePanel shipHousePanel; 

    /// <summary>
    /// Looked up on each access, not cached.
    /// </summary>
    private ShipHouseController shiphouseController
    {
        get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); }
    }
    private OfficerHandler captainController
    {
        get { return (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer); }
    }
    /// <summary>
    /// A null item only hides the icon and clears the name; every other widget keeps its previous
    /// state.
    /// </summary>
    public void SetItemValue(object item)
    {
        if (item != null)
        {
            captain = (Officer)item;
            nameLabel.text = captain.officerInfo.name;
            if (State!=null)
            {
                if (captain.ship != null)
                {
                    State.SetActive(true);
                }
                else
                {
                    State.SetActive(false);
                }
            }
            if (Select != null)
            {
                // Marks the row whose captain is the ship house's current captain.
                if (captain == shiphouseController.curCaptain)
                {
                    Select.SetActive(true);
                }
                else
                {
                    Select.SetActive(false);
                }
            }
                if (Fam.gameObject)
                {
                    Fam.spriteName = captain.officerInfo.GetQualitySpriteName();
                }
                Icon_Captain.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv);
            // An unassigned captain shows the assign button and a fixed green text; an assigned
            // one shows the unassign button and the ship name, colored by the ship's level.
            if (captain.ship == null)
            {
                if (Btn_ShangRen)
                {
                    Btn_ShangRen.SetActive(true);
                }
                if (Btn_XieRen)
                {
                    Btn_XieRen.SetActive(false);
                }
                if (shipLabel != null)
                {
                    shipLabel.text = Config.GetColorString(Config.e_color.green) + Config.ConfigString[14];
                }
            }
            else
            {
                if (Btn_ShangRen)
                {
                    Btn_ShangRen.SetActive(false);
                }
                if (Btn_XieRen)
                {
                    Btn_XieRen.SetActive(true);
                }
                if (shipLabel != null)
                {
                    shipLabel.gameObject.SetActive(true);
                    shipLabel.text = Config.GetColorFormLv(captain.ship.warshipInfo.lv) + captain.ship.shipName;
                }                
            }
            // The check toggle is visible only when the row is in fire selection mode.
            if (IsNeedFire && Toggle_Check!=null)
            {
                Toggle_Check.gameObject.SetActive(true);
            }
            else if (Toggle_Check != null && Toggle_Check != null)
            {
                Toggle_Check.gameObject.SetActive(false);
            }
            // The toggle's value mirrors SelectCapList membership rather than keeping its own
            // state.
            if (captainController.SelectCapList.Contains(captain) && Toggle_Check != null)
            {
                Toggle_Check.value = true;
            }
            else if (Toggle_Check != null)
            {
                Toggle_Check.value = false;
            }
    }
        else
        {
            NGUITools.SetActive(icon.gameObject, false);
            nameLabel.text = string.Empty;
        }
    }

    public object GetItemValue()
    {
        return captain;
    }    

    /// <summary>
    /// Refuses when the captain's nationality differs from the selected ship's. Otherwise it
    /// records the captain's current ship, which may be null, in tmpShip before sending the equip
    /// request.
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
            ShipHousePanel.instance.captainListItem.gameObject.SetActive(false);
        }        
    }

    /// <summary>
    /// Needs an assigned captain, since it reads captain.ship.id.
    /// </summary>
    public void XiaRen()
    {
        ShipHouseAction.GetInstance().UnEquipCaptain((short)captain.ship.id, captain.id);
        ShipHousePanel.instance.captainListItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets curCaptain first, then asks the ship house panel to show the captain details.
    /// </summary>
    void OnClick()
    {        
        shiphouseController.curCaptain = captain;        
        ShipHousePanel.instance.ShowCaptainDetailed();
    }    

    /// <summary>
    /// Adds the captain to SelectCapList when the toggle is on, without duplicating it, and removes
    /// it when the toggle is off.
    /// </summary>
    public void SelectMySelf()
    {
        if (Toggle_Check.value==true)
        {
            if (!captainController.SelectCapList.Contains(captain))
            {
                captainController.SelectCapList.Add(captain);
            }
        }
        else
        {
            captainController.SelectCapList.Remove(captain);
        }
    }
}
