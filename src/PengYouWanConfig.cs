/// <summary>
/// 朋友玩渠道的登录状态
/// </summary>
public static class PengYouWanConfig {
	/// <summary>
	/// Static, process-wide login state; it starts logged out.
	/// </summary>
	public static bool logined = false;
	public static string token = string.Empty;
	public static string userid = string.Empty;
}
