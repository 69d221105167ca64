/*
 * Holds an ItemInfo for a list cell, set and read back through IItemValue.
 */
using UnityEngine;

public class ShipHousePropItem : MonoBehaviour,IItemValue {

    public ItemInfo item;

    public  void SetItemValue(object item)
    {
        this.item = (ItemInfo)item;
    }

    public  object GetItemValue()
    {
        return item;
    }
}
