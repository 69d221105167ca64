/*
 * Holds one language name for a row in the language list.
 */
using UnityEngine;

public class YuYanInfo
{
	public string name;

}
