/// <summary>
/// 爱拍渠道的登录状态
/// </summary>
public static class AiPaiConfig {
	public static bool logined = false;
	public static string token = string.Empty;
}
