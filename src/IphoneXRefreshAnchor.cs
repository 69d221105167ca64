/*
 * Uses the same scheme as the left/right anchor script and adds vertical shifts. Start caches the
 * UIAnchor and its original pixel offset. On notched screens RefreshAnchor rebuilds the offset
 * from that value; otherwise it restores the original. In both cases it then re-enables the
 * anchor.
 */
using UnityEngine;

public class IphoneXRefreshAnchor : MonoBehaviour {

    //是否位于顶部
	public bool isTop = false;
     //是否位于底部
	public bool isBottom = false;

    //是否位于左侧
    public bool isLeft = false;
     //是否位于右侧
    public bool isRight = false;
    
	private UIAnchor tAnchor;
	private Vector2 orgAnchorPixel; 
	void Start ()
    {
        if (tAnchor == null)
        {
			tAnchor = GetComponent<UIAnchor>();
			orgAnchorPixel = tAnchor.pixelOffset;
		}

        RefreshAnchor();
	}

	//刷新锚点
	public void RefreshAnchor()
    {
		// 判断是不是刘海屏手机
		bool isiphoneX = IphoneX.IsIphoneX();

		// 是刘海屏手机
		if(isiphoneX)
        {
			// tAnchor stays null until Start has run, so an earlier call changes nothing.
			if(tAnchor != null)
            {
				// Each flag adds to a copy of the original: isTop and isLeft on (0, 0) give (40,
				// -22), and isTop with isBottom cancel back to (0, 0). Because the base is always
				// the cached original, repeated calls do not accumulate.
				Vector2 tPixelOffset = new Vector2();
                tPixelOffset.x = orgAnchorPixel.x;
                tPixelOffset.y = orgAnchorPixel.y;

                //UI位于顶部;UI与屏幕顶部要保持间距
                if (isTop)
                {
                    tPixelOffset += new Vector2(0, -22f);
                }

                //UI位于底部;UI与屏幕底部要保持间距
                if (isBottom)
                {
                    tPixelOffset += new Vector2(0, 22f);
                }
                //UI位于左侧;UI与屏幕左侧要保持间距
                if (isLeft)
                {
                    tPixelOffset += new Vector2(40f, 0);
                }
                //UI位于右侧;UI与屏幕右侧要保持间距
                if (isRight)
                {
                    tPixelOffset += new Vector2(-40f, 0);
                }

                tAnchor.pixelOffset = tPixelOffset;
                tAnchor.enabled = true;
			}
		}
        else
        {
			if(tAnchor != null)
            {
				 tAnchor.pixelOffset = orgAnchorPixel;
				 tAnchor.enabled = true;
			}
		}
	}
}
