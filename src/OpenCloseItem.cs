/*
 * Treats a UISlider as an on/off switch: the setter snaps it to 1 or 0, and Refresh shows
 * whichever of the two labels matches.
 */
using UnityEngine;

public class OpenCloseItem : MonoBehaviour
{
	public UISlider scrollBar;
	public UILabel openLable;
	public UILabel closeLabel;
		
	/// <summary>
	/// Any value above 0 reads as open, so a slider left partway counts as open.
	/// </summary>
	public bool IsOpen
	{
		get
		{
			return scrollBar.value > 0;
		}
		set
		{
			if(value)
			{
				scrollBar.value = 1;
			}
			else
			{
				scrollBar.value = 0;
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Refresh()
	{
		if(IsOpen)
		{
			NGUITools.SetActive(openLable.gameObject,true);
			NGUITools.SetActive(closeLabel.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(openLable.gameObject,false);
			NGUITools.SetActive(closeLabel.gameObject,true);
		}
	}
}
