/// <summary>
/// 军团副本公会成员进度
/// </summary>
public class GuildProgressMemberData
{
    public int rank;
    public string Name;
    public int Damage;
    /// <summary>
    /// Holds a GuildPosition, so President and HuFaZhang share the value 3 and read as one
    /// position.
    /// </summary>
    public GuildPosition pos;
}
