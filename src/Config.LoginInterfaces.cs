/// <summary>
/// Config's login interfaces of the channels added later.
/// </summary>
public static partial class Config
{
    public static string LoginInterfaceCyreVo = "cyrevo/handleLogin";
    public static string loginInterfaceRalviLor = "ralvilor/handleLogin";
}
