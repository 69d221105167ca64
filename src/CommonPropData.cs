/// <summary>
/// 背包中的普通道具: its type is the item's PropType in Data/item
/// </summary>
public class CommonPropData : BackpackData
{
    public override PropType GetPropType()
    {
        BackpackInfo info = GetInfo();
        return info == null ? PropType.NONE : info.typeId;
    }
}
