/*
 * Shifts an NGUI UIAnchor sideways on notched screens. Start caches the anchor and its original
 * pixel offset once. RefreshAnchor then rebuilds the offset from that cached value and re-enables
 * the anchor so it applies the result.
 */
using UnityEngine;

public class IphoneXLRRefreshAnchor : MonoBehaviour {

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
				// Starting from the cached original, not the current offset, keeps repeated
				// refreshes from stacking: with an original of (10, 5) and isLeft set, every call
				// yields (50, 5). With both flags set, the two 40-pixel shifts cancel.
				Vector2 tPixelOffset = new Vector2();
                tPixelOffset.x = orgAnchorPixel.x;
                tPixelOffset.y = orgAnchorPixel.y;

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
                // Re-enabling lets the anchor run again with the new offset.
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
