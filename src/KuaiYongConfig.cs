/// <summary>
/// 快用渠道的状态：初始化/登录标记、登录 token，以及登录服务器回传的快用 uid（支付时使用）
/// </summary>
public static class KuaiYongConfig {
	/// <summary>
	/// Static fields, so every scene shares one state that starts false and empty.
	/// </summary>
	public static bool isDebug = false;
	public static bool inited = false;
	public static bool logined = false;
	public static string token = string.Empty;
	public static string uid = string.Empty;
}
