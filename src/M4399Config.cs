/// <summary>
/// 4399 渠道的登录状态：登录回调给出的 uid 和 state
/// </summary>
public static class M4399Config {
	public static bool logined = false;
	public static string uid = string.Empty;
	public static string state = string.Empty;
}
