/// <summary>
/// RalviLor 渠道 SDK 登录后交给游戏的校验信息，LoginRalviLor 上报给登录服务器
/// </summary>
public static class RalviLorState
{
    public static string timestamp = string.Empty;
    public static string userid = string.Empty;
    public static string sign = string.Empty;
}
