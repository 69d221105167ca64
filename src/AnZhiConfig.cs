/// <summary>
/// 安智渠道的登录状态；deviceId / requestUrl 随登录一起上报给登录服务器
/// </summary>
public static class AnZhiConfig {
	/// <summary>
	/// These are shared static fields with no accessors or reset, so any code can read or overwrite
	/// them.
	/// </summary>
	public static bool logined = false;
	public static string cptoken = string.Empty;
	public static string deviceId = string.Empty;
	public static string requestUrl = string.Empty;
}
