/*
 * Displays one team slot's warship as icon, name and combat power, and hands the same warship back
 * through GetItemValue.
 */
using UnityEngine;

public class ShipTeamForBoss : MonoBehaviour, IItemValue
{

    /// <summary>
    /// 战船图标
    /// </summary>
    public UIIcon icon;

    /// <summary>
    /// 战船名称
    /// </summary>
    public UILabel label_name;

    /// <summary>
    /// 战力
    /// </summary>
    public UILabel label_combat;

    private AbsWarship ship;

    #region IItemValue 成员

    public void SetItemValue(object item)
    {
        // A null item only hides the three widgets; the ship field keeps its earlier value.
        if (item != null)
        {
            // Throws if item is not an AbsWarship.
            ship = (AbsWarship) item;
            label_combat.gameObject.SetActive(true);
            label_name.gameObject.SetActive(true);
            icon.gameObject.SetActive(true);
            label_combat.text = ship.fightPower.ToString();
            label_name.text = ship.shipName;
            icon.SetIcon(ship);
        }
        else
        {
            label_combat.gameObject.SetActive(false);
            label_name.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
        }
    }

    #endregion

    public object GetItemValue()
    {
        return ship;
    }
}
