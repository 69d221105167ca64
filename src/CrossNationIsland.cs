/// <summary>
/// 跨国联盟战中的一座岛
/// </summary>
public class CrossNationIsland
{
    //占领该岛的联盟
    public string unionId = string.Empty;
    public string unionName = string.Empty;
    public byte islandId;
    public byte level;

    /// <summary>
    /// Looked up by level on every read, so it follows any change to level.
    /// </summary>
    public CrossNationIslandInfo info
    {
        get { return CrossNationUnionWarPool.GetCrossNationIslandInfo(level); }
    }
}
