/// <summary>
/// 公会科技状态
/// </summary>
public enum GuildTechnologyState
{
    Normal,
    Closed,
}
