/// <summary>
/// 小米渠道的登录状态
/// </summary>
public static class MiConfig {
	public static bool logined = false;
}
