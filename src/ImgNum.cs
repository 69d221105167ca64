/*
 * Shows an integer as a row of digit sprites, each named imgNumStarStr plus the digit. Unused
 * sprites are hidden and extra digits are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImgNum : MonoBehaviour {

	public List<UISprite> numList;
	public string imgNumStarStr;

	public int Num
	{
		set
		{
			string str = value.ToString();
			for (int i = 0; i < numList.Count; ++i)
			{
				// Example: 42 with three sprites shows "4" and "2" and hides the third sprite.
				if (i < str.Length)
				{
					numList[i].gameObject.SetActive(true);
					numList[i].spriteName = imgNumStarStr+str[i];
				}
				else
				{
					numList[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
