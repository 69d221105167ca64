/*
 * Displays one owned warship as a clickable list cell. SetItemValue takes an AbsWarship and fills
 * whichever optional widgets are assigned: coloured name, icon, level pips, selection frame,
 * nation flag, type badge, power, awakening text, border, an upgrade hint and an in-fleet marker.
 * Most of these are checked against the ship-house controller. ClickShip makes the stored ship the
 * controller's current selection and may request news for it. The flag texture names switch
 * between two sprite sets according to AccountControl.isExamineMode.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipItem : MonoBehaviour,IItemValue {

    public int shipID;
    public UILabel NameLabel;
    public UISprite[] LevelSprite;
    public UIIcon ShipIcon;
    public GameObject Select;

    public AbsWarship ship;

    /// <summary>
    /// 是否正在拖拽.
    /// </summary>
    public bool isDrop;

    public UITexture CountrySprite;

    public List<GameObject> LV_list;
    public UISprite shipType;

    public UILabel labFightPower;

    //专属船  觉醒标志
    public UILabel labAwakenLevel;
    public UIGrid grid;

    //国家标志
    public UISprite Country;
    public UISprite spriteBorder;
    public GameObject inFleetObj;//编队中UI
    public GameObject CanLevelUpObj;//可强化UI

    /// <summary>
    /// Fetched from the player's handlers on every access rather than cached.
    /// </summary>
    ShipHouseController shipHouseController
    {
        get
        {
            return ((ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse));
        }
    }
    /// <summary>
    /// Each nation property returns one of two texture names depending on isExamineMode.
    /// SetItemValue appends that name to the country icon path under Icon/.
    /// </summary>
    private string America
    {
        get 
        {
            return AccountControl.isExamineMode ? "GQ_ZJ_MG" : "CHW_9_12";
        }
    }
    private string Jeapan
    {
        get
        {
            return AccountControl.isExamineMode ? "GQ_ZJ_RB" : "CHW_9_11";
        }
    }
    private string Germany
    {
        get
        {
            return AccountControl.isExamineMode ? "GQ_ZJ_DG" : "CHW_9_14";
        }
    }
    private string England
    {
        get
        {
            return AccountControl.isExamineMode ? "GQ_ZJ_YG" : "CHW_9_13";
        }
    }
    private string Russian
    {
        get
        {
            return AccountControl.isExamineMode ? "GQ_ZJ_ELS" : "CHW_9_16";
        }
    }
    /// <summary>
    /// 为该组件赋值.
    /// </summary>
    /// <param name="item">船只实例.</param>
    public void SetItemValue(object item)
    {
        // A non-AbsWarship item throws. A null item is accepted; then only the grid is
        // repositioned and every widget keeps its previous content.
        ship = (AbsWarship)item;
        
       
        if (ship != null)
        {
            shipID = ship.id;
            WarshipInfo state = ship.warshipInfo;

            // Unity's bool conversion treats unassigned or destroyed components as false, so each
            // widget is optional.
            if (NameLabel)
            {
                // GetColorFormLv supplies a colour prefix for the ship's level, and [-] closes
                // NGUI's colour tag.
                NameLabel.text = Config.GetColorFormLv(ship.GetWarshipInfo().lv) + ship.shipName + "[-]";
            }
            if (ShipIcon)
            {
                ShipIcon.SetIcon<AbsWarship>(ship);
            }
            if (LV_list != null)
            {
                // Shows the first lv pips and hides the rest. For example, lv 3 with five pips
                // shows indices 0 to 2 and hides 3 and 4.
                for (int i = 0; i < LV_list.Count; i++)
                {
                    if (i < ship.GetWarshipInfo().lv)
                    {
                        NGUITools.SetActive(LV_list[i].gameObject, true);
                    }
                    else
                    {
                        NGUITools.SetActive(LV_list[i].gameObject, false);
                    }
                }
            }
            if (Select)
            {
                // Compared by reference against the controller's current selection.
                if (shipHouseController.curSelectShip == ship)
                {
                    Select.SetActive(true);
                }
                else
                {
                    Select.SetActive(false);
                }
            }
            if (CountrySprite)
            {
                // Nationality codes 1 to 5 each load a nation texture. Any other code leaves the
                // previous texture in place.
                switch (ship.GetWarshipInfo().nationality)
                {
                    case 1:
                        CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + Jeapan) as Texture;
                        break;
                    case 2:
                        CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + Germany) as Texture;
                        break;
                    case 3:
                        CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + England) as Texture;
                        break;
                    case 4:
                        CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + America) as Texture;
                        break;
                    case 5:
                        CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + Russian) as Texture;
                        break;
                    default:
                        break;
                }
            }
            if (CanLevelUpObj)
            {
                // The hint shows only when a unit, captain or sailor action is possible and the
                // controller returns a team position for this ship. A null position hides it.
                if ((ship.IsCanLevelUpUnit() || ship.IsCanOperationCaptian() || ship.IsCanOperationSailor()) && shipHouseController.GetShipTeamPosByShipId(ship.id) != null)
                {
                    NGUITools.SetActive(CanLevelUpObj, true);
                }
                else
                {
                    NGUITools.SetActive(CanLevelUpObj, false);
                }
            }

            if (shipType != null)
            {
                // Only these four WarshipType values set a badge; any other type keeps the sprite
                // from the last fill.
                switch(ship.GetType())
                {
                    //战列
                    case WarshipType.BATTLAIR:
                        shipType.spriteName = "chuanku39";
                        break;
                    //驱逐
                    case WarshipType.DESTROYER:
                        shipType.spriteName = "chuanku40";
                        break;
                    //重巡
                    case WarshipType.LCRUISER:
                        shipType.spriteName = "chuanku41";
                        break;
                    //轻航
                    case WarshipType.LCARRIER:
                        shipType.spriteName = "chuanku_cv_1";
                        break;
                }
            }
            
            if (labFightPower != null)
            {
                // Label prefixes come from Config.ConfigString by index.
                labFightPower.text = Config.ConfigString[2035] + ship.GetFightPower();
            }
            if (labAwakenLevel != null)
            {
                // Empty when awakenLevel is zero or below; otherwise the level is formatted into
                // config text 11007.
                labAwakenLevel.text = ship.awakenLevel > 0 ? string.Format(Config.ConfigString[11007], ship.awakenLevel) : string.Empty;
            }
            if (Country != null)
            {
                Country.spriteName = ship.GetWarshipInfo().GetCountrySpriteName();
            }
            if (spriteBorder != null)
            {
                spriteBorder.spriteName = Config.GetShipBorderName(ship.GetWarshipInfo().lv,false);
            }


            if (inFleetObj)
            {
                // Hidden first, then shown if any ship in the selected team has the same id. The
                // match is by id, not by reference.
                inFleetObj.SetActive(false);
                List<AbsWarship> shipList = shipHouseController.SelectShipTeam.GetShipList();
                foreach(AbsWarship eachShip in shipList)
                {
                    if (ship.id == eachShip.id)
                    {
                        inFleetObj.SetActive(true);
                        break;
                    }
                }
            }


        }

        // Runs even when the ship was null.
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    /// <summary>
    /// 获取该组件参数.
    /// </summary>
    /// <returns></returns>
    public object GetItemValue()
    {
        return ship;
    }
    public void ClickShip()
    {
        // Does nothing until SetItemValue has stored a non-null ship.
        if (ship != null)
        {
            MusicManager.instance.Play(AudioConfig.UI_ClickShipItem_BT, null);
            shipHouseController.SetCurShip(ship, false);
            if (Select)
            {
                // Only this cell's frame is switched on here. Other cells keep their frame until
                // they are filled again.
                Select.SetActive(true);
            }


            // After selection, news is requested only if GodBless is open, the player is level 38
            // or higher and the selected ship's lv is at least 2. The ship id is cast to short for
            // the request.
            FunctionShieldState godBlessStat = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GodBless);
            if (godBlessStat == FunctionShieldState.Open)
            {
                Player player = GameManager.GetInstance().GetPlayer();
                if (player.level >= 38 && shipHouseController.curSelectShip.GetWarshipInfo().lv >= 2)
                {
                    GodBlessAction.GetInstance().ApplyGetNews((short)shipHouseController.curSelectShip.id);
                }
            }
        }
    }
}
