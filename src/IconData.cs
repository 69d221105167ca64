/*
 * Plain data holder for an icon's id and level.
 */
using UnityEngine;

public class IconData {

	public int id;// 图标id
	public int level;// 图标内容类型
}
