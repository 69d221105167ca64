/// <summary>
/// An item widget that shows one value of a list (UIItemListPool hands each row its value).
/// </summary>
public interface IItemValue
{
    void SetItemValue(object item);
    object GetItemValue();
}
