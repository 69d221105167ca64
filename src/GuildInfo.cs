/// <summary>
/// 公会表信息
/// </summary>
public class GuildInfo
{
    public int id;
}
