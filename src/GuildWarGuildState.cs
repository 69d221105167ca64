/// <summary>
/// 公会战中公会的状态
/// </summary>
public enum GuildWarGuildState : byte
{
    None = 0,
    Fighting = 1,
}
