/// <summary>
/// 乐视（LJ）渠道登录后的账号信息
/// </summary>
public class LJSDKAcount {
	/// <summary>
	/// Every field starts as an empty string, so an unset value reads as empty and not as null.
	/// </summary>
	public string productcode = string.Empty;
	public string token = string.Empty;
	public string channelid = string.Empty;
	public string channellabel = string.Empty;
	public string uid = string.Empty;
	public string channeluid = string.Empty;
	public string username = string.Empty;
}
