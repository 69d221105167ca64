/// <summary>
/// 公会职位（数值越大权限越高）
/// </summary>
public enum GuildPosition : byte
{
    Normal = 0,
    Officer = 1,
    VicePresident = 2,
    President = 3,
    //护法长及以上不可被移交会长
    HuFaZhang = 3,
}
