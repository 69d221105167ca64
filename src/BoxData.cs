/// <summary>
/// 一种宝箱: 背包里宝箱和钥匙的数量
/// </summary>
public class BoxData
{
    /// <summary>
    /// The enum values 1 to 3 are used directly as indexes into the id arrays below.
    /// </summary>
    public enum BOX_TYPE : byte
    {
        GOLD = 1,
        SILVER = 2,
        BRONZE = 3,
    }

    /// <summary>宝箱/钥匙的道具id, 按BOX_TYPE</summary>
    public static readonly int[] BoxItemIds = { 0, 2101, 2102, 2103 };
    /// <summary>
    /// Index 0 holds 0 so that each BOX_TYPE value lines up with its own id.
    /// </summary>
    public static readonly int[] KeyItemIds = { 0, 2111, 2112, 2113 };

    public byte boxType;

    public int boxCount
    {
        get { return GetItemNum(BoxItemIds[boxType]); }
    }

    public int keyCount
    {
        get { return GetItemNum(KeyItemIds[boxType]); }
    }

    /// <summary>
    /// Needs at least one box and one key of this box's type.
    /// </summary>
    public bool IsCanOpen()
    {
        return boxCount > 0 && keyCount > 0;
    }

    int GetItemNum(int itemId)
    {
        BackpackController backpack = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        BackpackData data = backpack.GetData(itemId);
        // An item with no backpack entry counts as 0.
        return data == null ? 0 : data.num;
    }
}
