/// <summary>
/// 公会战队员状态
/// </summary>
public enum GuildWarPlayerState
{
    Normal,
    Fighting,
    Dead,
}
