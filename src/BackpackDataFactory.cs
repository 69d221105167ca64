/// <summary>
/// 按道具类型创建背包数据
/// </summary>
public class BackpackDataFactory
{
    /// <summary>id不在道具表中时返回null</summary>
    public static BackpackData CreatProp(int id)
    {
        BackpackInfo info = ItemPool.GetBackPackInfo(id);
        if (info == null)
            return null;
        BackpackData data;
        // Blueprint and delay items get their own data classes; every other item type becomes
        // CommonPropData.
        switch (info.typeId)
        {
            case PropType.BLUE_MAP:
                data = new BLUE_MAP();
                break;
            case PropType.DELAY_PROP:
                data = new DelayPropData();
                break;
            default:
                data = new CommonPropData();
                break;
        }
        // Only the id is set here, and the object is built even when the item table row has other
        // data.
        data.id = id;
        return data;
    }
}
