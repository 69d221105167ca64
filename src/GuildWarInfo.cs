/// <summary>
/// 公会战开启条件（Data/GuildWarCondition）
/// </summary>
public class GuildWarInfo
{
    public int id;
    public int level;
    public int playerCount;
}
