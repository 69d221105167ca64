/*
 * One row in the language list: SetItem shows a name, and ChangeYuYan stores it in the
 * controller's static yuyanStr and refreshes so the label shows it.
 */
using UnityEngine;
/// <summary>
/// 语言条目 在预制体上
/// </summary>
public class YuYanItem : MonoBehaviour
{
	/// <summary>
	/// 条目名
	/// </summary>
	public UILabel nameLabel;
	/// <summary>
	/// 名字基类
	/// </summary>
	private YuYanInfo info;
	
	/// <summary>
	/// Sets the item.
	/// </summary>
	/// <param name="tInfo">T info.</param>
	public void SetItem(YuYanInfo tInfo)
	{
		info = tInfo;
		
		nameLabel.text = info.name;
	}

	/// <summary>
	/// 切换语言
	/// </summary>
	public void ChangeYuYan()
	{
		ChosePlatformController.yuyanStr = info.name;
		ChosePlatformController.GetInstance ().Refresh ();
	}
}
