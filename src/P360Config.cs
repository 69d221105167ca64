/// <summary>
/// 360 渠道的登录状态
/// </summary>
public static class P360Config {
	public static bool logined = false;
}
