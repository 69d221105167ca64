using UnityEngine;

/// <summary>
/// Clamps this window's local x and y each frame to plus or minus limits worked out once in Start.
/// </summary>
public class UIDragWindowLimit : MonoBehaviour 
{
	public int maxWidth = 0;
	public int maxHeight = 0;

	private bool isEnabled = false;
	private int limitX = 0;
	private int limitY = 0;

	void Start () 
	{
		int width = 960 + BasePanel.AppendWidth;
		int height = 640 + BasePanel.AppendHeight;
		// The limits apply only when a WindowDragTilt is present and the window is at least the
		// base size. Example: maxWidth 1200 with no extra width gives (1200 - 960) / 2 - 10 = 110.
		if( null != gameObject.GetComponent<WindowDragTilt>() && 
		   maxWidth >= width && maxHeight >= height )
		{
			limitX = (maxWidth - width) / 2 - 10;
			limitY = (maxHeight - height) / 2 - 10;
			isEnabled = true;
		}
	}
	
	void Update () 
	{
		if( isEnabled )
		{
			Vector3 v = transform.localPosition;
			if( v.x >= limitX )
				v.x = limitX;
			else if( v.x <= -limitX )
				v.x = -limitX;
			
			if( v.y >= limitY )
				v.y = limitY;
			else if( v.y <= -limitY )
				v.y = -limitY;
			transform.localPosition = v;
		}
	}
}
