/// <summary>
/// 百度渠道的登录状态
/// </summary>
public static class BDConfig {
	public static bool logined = false;
}
