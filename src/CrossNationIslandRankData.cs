/// <summary>
/// 跨国联盟战排行
/// </summary>
public class CrossNationIslandRankData
{
    /// <summary>
    /// Filled field by field, in order, by the 8114 reply handler in CrossNationUnionWarAction.
    /// </summary>
    public int rank;
    public string unionName = string.Empty;
    public byte playerIconId;
    public string playerName = string.Empty;
    //联盟排行为占领岛屿数，个人排行为掠夺石油
    public int value;
}
