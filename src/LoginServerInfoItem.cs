/*
 * One row in the login-server list. The controller's pool calls SetItem by name with a
 * LoginServerInfo. Select makes that server current, refreshes and hides the list, copies its
 * channel and versions into the inputs, and saves its id so the next Start reselects it.
 */
using UnityEngine;
/// <summary>
/// 登录服列表条目 在预制体上
/// </summary>
public class LoginServerInfoItem : MonoBehaviour
{
	/// <summary>
	/// 条目名
	/// </summary>
	public UILabel nameLabel;
	/// <summary>
	/// 当前登录名基类
	/// </summary>
	private LoginServerInfo info;

	/// <summary>
	/// Sets the item.
	/// </summary>
	/// <param name="tInfo">T info.</param>
	public void SetItem(LoginServerInfo tInfo)
	{
		info = tInfo;
		
		nameLabel.text = info.name;
	}

	/// <summary>
	/// 选择区服
	/// </summary>
	public void Select()
	{
		ChosePlatformController.curLoginServer = info;
		ChosePlatformController.GetInstance().Refresh();
		ChosePlatformController.GetInstance().HideLoginServerList();
		ChosePlatformController.GetInstance().channleInput.value = ((short)info.channel).ToString();
		ChosePlatformController.GetInstance().Version1Input.value = info.version1;
		ChosePlatformController.GetInstance().Version2Input.value = info.version2;
		ChosePlatformController.GetInstance().Version3Input.value = info.version3;

		
		PlayerPrefs.SetInt("LastLoginServer", info.id);
	}
}
