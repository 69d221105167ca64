/*
 * At Start, grows the panel's clip region by the extra screen width and/or height, according to
 * the two flags.
 */
using UnityEngine;

public class UIAutoPanelClip : MonoBehaviour {

	public bool AotuWidth = true;
	public bool AotuHeight = true;

	bool isFinish = false;
	Vector4 baseClipTmp = Vector4.zero;
	Vector3 basePos = Vector3.zero;

	// Use this for initialization
	void Start () {
		if(!isFinish)
		{
			UIPanel panel = GetComponent<UIPanel>();

			// The original clip is captured only once, and isFinish stops a repeat run, so the
			// growth is never applied twice.
			if(baseClipTmp.Equals(Vector4.zero))
			{
				baseClipTmp = panel.baseClipRegion;
			}
			int AppendWidth = BasePanel.AppendWidth;

			int AppendHeight = BasePanel.AppendHeight;

			if(AotuWidth)
			{
				if(AotuHeight)
				{
					// The center moves by half the growth so the left and top edges stay put: a
					// width of 400 at x 0 with 100 extra becomes a width of 500 at x 50, and the
					// left edge stays at -200.
					panel.baseClipRegion = new Vector4(baseClipTmp.x + AppendWidth/2, baseClipTmp.y - AppendHeight/2, baseClipTmp.z + AppendWidth , baseClipTmp.w + AppendHeight);
				}else
				{
					panel.baseClipRegion = new Vector4(baseClipTmp.x + AppendWidth/2, baseClipTmp.y, baseClipTmp.z + AppendWidth , baseClipTmp.w);
				}
			}else
			{
				if(AotuHeight)
				{
					panel.baseClipRegion = new Vector4(baseClipTmp.x, baseClipTmp.y - AppendHeight/2, baseClipTmp.z, baseClipTmp.w + AppendHeight);
				}
			}
			isFinish = true;
		}
	}

	void OnEnable () {
	}
}
