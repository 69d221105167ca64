/*
 * Shows a unit's ship name and type name, plus a countdown that Update redraws every frame from
 * the unit's level-up timer, or fixed config text when it has no timer.
 */
using UnityEngine;

public class TimeLabelForShipHouseItem : MonoBehaviour,IItemValue {

    public UILabel label_shipName;
    public UILabel label_name;
    public UILabel label_time;

    private UnitDecorator unit;
    public  void SetItemValue(object item)
    {
        // A null item leaves the previous unit and labels in place.
        if (item != null)
        {
            unit = (UnitDecorator)item;
            label_shipName.text = unit.GetWarShip().shipName;
            label_name.text = UnitInfo.GetUnitTypeName(unit.GetType());
        }

    }

    public object GetItemValue()
    {
        return unit;
    }

    void Update()
    {
       if (unit == null)
       {
           return;
       }
       if(unit.GetLevelUpTime() != null)
       {
        
        // currentTime is truncated to int before TimeManager formats it.
        string s = TimeManager.TimeToString((int)unit.GetLevelUpTime().currentTime);

        label_time.text = s;
       }
       else
       {
           label_time.text = Config.ConfigString[705];
       }
    }
}
