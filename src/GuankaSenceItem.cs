/*
 * Meets IItemValue without storing anything: incoming values are ignored and the component itself
 * is returned.
 */
using UnityEngine;

public class GuankaSenceItem : MonoBehaviour, IItemValue
{
   

    public void SetItemValue(object item)
    {
    }

    public object GetItemValue()
    {
        return this;
    }
}
