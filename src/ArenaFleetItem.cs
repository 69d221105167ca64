using UnityEngine;

/// <summary>
/// 竞技场舰队中的一个位置（拖拽交换见ArenaShipItemDragDrop）
/// </summary>
public class ArenaFleetItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel label_name;
    int index;
    AbsWarship ship;

    public void SetItem(int tIndex, AbsWarship tShip)
    {
        index = tIndex;
        ship = tShip;
        icon.gameObject.SetActive(ship != null);
        label_name.text = ship != null ? ship.shipName : string.Empty;
        if (ship != null)
        {
            icon.SetIcon(ship);
        }
    }

    public int GetIndex()
    {
        return index;
    }

    public object GetItemValue()
    {
        return ship;
    }
}
