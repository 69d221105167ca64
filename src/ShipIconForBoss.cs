/*
 * Draggable ship icon for the world boss formation. SetItemValue keeps the ship and its id; when
 * the value is not an AbsWarship, it sets shipId to 0 and leaves the icon and name unchanged.
 */
using UnityEngine;

/// <summary>
/// 世界BOSS编队界面中可拖上阵的战船图标
/// </summary>
public class ShipIconForBoss : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel label_name;
    public int shipId;
    private AbsWarship ship;

    public void SetItemValue(object item)
    {
        ship = item as AbsWarship;
        shipId = ship != null ? ship.id : 0;
        if (ship != null)
        {
            icon.SetIcon(ship);
            label_name.text = ship.shipName;
        }
    }

    public object GetItemValue()
    {
        return ship;
    }
}
