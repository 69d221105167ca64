/*
 * Fills one arena fleet slot either with one of the player's ships, shown with icon and name, or
 * with an opponent's ship, shown by table name and fight power with no icon. GetIndex and
 * GetItemValue expose the slot index and the ship for other code.
 */
using UnityEngine;

/// <summary>
/// 竞技场舰队中的一个位置（拖拽交换见ArenaShipItemDragDrop）
/// </summary>
public class ArenaFleetItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel label_name;
    public UILabel label_fightPower;
    int index;
    AbsWarship ship;

    public void SetItem(int tIndex, AbsWarship tShip)
    {
        index = tIndex;
        ship = tShip;
        // An empty slot hides the icon and clears the name, and the fight-power label is not
        // touched here.
        icon.gameObject.SetActive(ship != null);
        label_name.text = ship != null ? ship.shipName : string.Empty;
        if (ship != null)
        {
            icon.SetIcon(ship);
        }
    }

    /// <summary>
    /// 查看的对手舰队中的一艘：名字与战力
    /// </summary>
    public void SetEnemy(int tIndex, ushort shipId, int fightPower)
    {
        index = tIndex;
        // Enemy slots hold no ship, so GetItemValue returns null for them.
        ship = null;
        WarshipInfo info = WarshipPool.GetWarshipInfo(shipId);
        icon.gameObject.SetActive(false);
        // Falls back to the raw ship id when the table has no entry for it.
        label_name.text = info != null ? info.chineseName : shipId.ToString();
        label_fightPower.text = fightPower.ToString();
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
