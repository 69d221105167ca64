/*
 * Shows a new warship's icon, level-coloured name, fight power, country and type sprites, and
 * keeps the ship so that OnToShipHouse can open the ship house on it before closing.
 * AddCatchShipTip reuses all of this without changes.
 */
using UnityEngine;

/// <summary>
/// 获得新战船提示
/// </summary>
public class AddShipTip : MonoBehaviour
{
    public UIIcon shipIcon;
    public UILabel labName;
    public UILabel labFightPower;
    public UISprite spriteCountry;
    public UISprite spriteType;
    protected AbsWarship ship;

    public void SetShip(AbsWarship ship)
    {
        this.ship = ship;
        if (ship == null)
        {
            return;
        }
        shipIcon.SetIcon(ship);
        // The [-] at the end closes the NGUI colour tag, so the level colour covers only the name.
        labName.text = Config.GetColorFormLv(ship.warshipInfo.lv) + ship.shipName + "[-]";
        labFightPower.text = ship.GetFightPower().ToString();
        spriteCountry.spriteName = ship.warshipInfo.GetCountrySpriteName();
        spriteType.spriteName = ship.warshipInfo.GetShipTypeSpritename();
    }

    /// <summary>
    /// 去船坞查看
    /// </summary>
    public void OnToShipHouse()
    {
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        // With no ship stored, the popup still closes, but no ship is opened in the ship house.
        if (ship != null)
        {
            shipHouseController.ToViewShip(ship.id);
        }
        OnClose();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
