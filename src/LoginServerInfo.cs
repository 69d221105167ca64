using UnityEngine;

/// <summary>
/// 登陆名ID
/// </summary>
public class LoginServerInfo
{
	/// <summary>
	/// ID
	/// </summary>
	public int id;
	/// <summary>
	/// 登录服名字
	/// </summary>
	public string name;
	/// <summary>
	/// 列表URL
	/// </summary>
	public string url;
	/// <summary>
	/// 平台号
	/// </summary>
	public ChannelType channel;
	/// <summary>
	/// 版本号1
	/// </summary>
	public string version1;
	/// <summary>
	/// 版本号2
	/// </summary>
	public string version2;
	/// <summary>
	/// 版本号3
	/// </summary>
	public string version3;
}
