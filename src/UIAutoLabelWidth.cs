/*
 * At Start, widens the label by the extra screen width, or by half of it, measured from its
 * current size.
 */
using UnityEngine;

public class UIAutoLabelWidth : MonoBehaviour {
	public  bool isUseHalfScreen;

	// Use this for initialization
	void Start () {
		UILabel lb = GetComponent<UILabel>();
		
		int AppendWidth = BasePanel.AppendWidth;

		if(isUseHalfScreen)
			AppendWidth = AppendWidth>>1;

		if(lb != null)
		{
			lb.width = (int)lb.localSize.x + AppendWidth;
		}else
		{
			Debug.LogError("This script need a 'Label' object!");
		}
	}
}
