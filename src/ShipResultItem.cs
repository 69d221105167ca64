/*
 * Result-screen row for one ship, showing its icon, name, damage taken, and current and maximum
 * durability.
 */
using UnityEngine;

public class ShipResultItem : MonoBehaviour, IItemValue
{
    public AbsWarship ship;
    public UINum Harm;
    public UINum Rest;
    public UINum All;
    public UILabel Name;
    public UIIcon UiIcon;

    public void SetItemValue(object item)
    {
        ship = (AbsWarship)item;
        UiIcon.SetIcon(ship, 256, 128);
        Name.text = ship.shipName;
        // Damage taken is max hp volume minus current hp, truncated; e.g. 1000 − 612.5 shows 387.
        Harm.num = (int)(ship.GetFightProperty().hpVolume - ship.GetFightProperty().hp);
        Rest.num = ship.GetDurability();
        All.num = ship.GetWarshipInfo().durability;
    }

    public object GetItemValue()
    {
        // Returns this component, not the ship.
        return this;
    }
}
