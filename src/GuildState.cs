/// <summary>
/// 公会列表中公会的申请状态
/// </summary>
public enum GuildState : byte
{
    None = 0,
    Applied = 1,
}
