/*
 * Places item, and each object in FollowItem, just right of this object's UILabel: their x becomes
 * label x plus label width plus offset, while y and z are kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabelPosSet : MonoBehaviour
{
    public delegate void ResetMyPos();
	
	public GameObject item;//main
	public List<GameObject> FollowItem;//for the following one
	public float offset;
	
	private void Start () 
	{
		// Runs only once at start, so SetPos must be called again whenever the label's width
		// changes.
		SetPos ();
	}
	
	public void SetPos()
	{
		if(GetComponent<UILabel> () != null)
		{
			UILabel cur = GetComponent<UILabel> ();
			// Example: a label at x 10 with width 80 and offset 5 puts item at x 95.
			item.transform.localPosition = new
			UnityEngine.Vector3(
					cur.transform.localPosition.x + cur.width  + offset,
					item.transform.localPosition.y,
					item.transform.localPosition.z);
			for(int i=0;i<FollowItem.Count;i++)
			{
				FollowItem[i].transform.localPosition = new
				UnityEngine.Vector3(
					cur.transform.localPosition.x + cur.width  + offset,
					FollowItem[i].transform.localPosition.y,
					FollowItem[i].transform.localPosition.z);
			}
		}
		else
			Debug.LogError("Can't find Label");
	}
}
