/// <summary>
/// 酷狗渠道的登录状态：登录回调写入的用户名、昵称和 token
/// </summary>
public static class KugouConfig {
	public static bool isDebug = false;
	/// <summary>
	/// Static, so the login state is shared by every scene and starts logged out and empty.
	/// </summary>
	public static bool logined = false;
	public static string username = string.Empty;
	public static string nickname = string.Empty;
	public static string token = string.Empty;
}
