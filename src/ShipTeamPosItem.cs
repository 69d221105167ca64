/*
 * Shows one formation position. SetItemValue ignores anything that is not a ShipTeamPos. An empty
 * position sets shipID to 0, hides the icon and blanks the name and combat labels; the flagship
 * marker follows isMainShip in both cases.
 */
using UnityEngine;

/// <summary>
/// 编队中的一个位置（船坞舰队、世界BOSS编队）
/// </summary>
public class ShipTeamPosItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel label_name;
    public UILabel label_combat;
    public GameObject mainShipFlag;
    public int pos;
    public int shipID;
    private ShipTeamPos teamPos;

    public void SetItemValue(object item)
    {
        teamPos = item as ShipTeamPos;
        if (teamPos == null)
        {
            return;
        }
        pos = teamPos.pos;
        AbsWarship ship = teamPos.ship;
        shipID = ship != null ? ship.id : 0;
        icon.gameObject.SetActive(ship != null);
        label_name.text = ship != null ? ship.shipName : string.Empty;
        label_combat.text = ship != null ? ship.GetFightPower().ToString() : string.Empty;
        mainShipFlag.SetActive(teamPos.isMainShip);
        if (ship != null)
        {
            icon.SetIcon(ship);
        }
    }

    public object GetItemValue()
    {
        return teamPos;
    }
}
