/// <summary>
/// 军团副本公会进度排行
/// </summary>
public class GuildProgressRankData
{
    public int id;
    public int Rank;
    public string Name;
    public int Progress;
}
