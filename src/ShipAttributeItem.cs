/*
 * Shows six combat stats of a ship as labelled bars. Attack comes from the ship itself and the
 * other five values from its FightProperty.
 */
using UnityEngine;

public class ShipAttributeItem : MonoBehaviour, IItemValue {
	public LabelAndSlider Armoured;
	public LabelAndSlider attack;
	public LabelAndSlider Hit;
	public LabelAndSlider Interface;
	public LabelAndSlider Strike;
	public LabelAndSlider Tstrike;

	public AbsWarship ship;
	
	public void SetItemValue(object item)
	{
		ship = (AbsWarship)item;
		if (ship != null)
		{
			FightProperty fightProperty = ship.GetFightProperty();
			// Each label is the value truncated to an int in NGUI bold markup, so 2345.7 shows
			// "[b]2345". Bars span 0 to 10000 for attack and 0 to 500 for the rest.
			attack.SetValue("[b]" + (int)ship.attack, ship.attack, 0, 10000);
			Hit.SetValue("[b]" + (int)fightProperty.hit, fightProperty.hit, 0, 500);
			Armoured.SetValue("[b]" + (int)fightProperty.hpVolume, fightProperty.hpVolume, 0, 500);
			Strike.SetValue("[b]" + (int)fightProperty.crit, fightProperty.crit, 0, 500);
			Tstrike.SetValue("[b]" + (int)fightProperty.resistCrit, fightProperty.resistCrit, 0, 500);
			Interface.SetValue("[b]" + (int)fightProperty.dodge, fightProperty.dodge, 0, 500);
		}
	}
	
	public object GetItemValue()
	{
		return ship;
	}
}
