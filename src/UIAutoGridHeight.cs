/*
 * On Awake, makes the grid cells taller so the extra screen height from BasePanel.AppendHeight,
 * optionally halved, is spread across the gaps between cells.
 */
using UnityEngine;

public class UIAutoGridHeight : MonoBehaviour {
	public  int cellInitHeight;
	public  bool isUseHalfScreen;
	public  int defaultCellCount;
	// Use this for initialization
	void Awake () {
		UIGrid grid = GetComponent<UIGrid>();
		if(grid != null)
		{
			int cellCount = grid.transform.childCount;
			// With fewer than two children, defaultCellCount is used instead.
			if(cellCount - 1 <= 0)
				cellCount = defaultCellCount;

			int appendHeight = BasePanel.AppendHeight;
			
			if(isUseHalfScreen)
				appendHeight = appendHeight>>1;
			if(cellCount - 1 > 0)
			{
				// With cellInitHeight 100, an extra height of 90 and 4 cells, the result is 100 +
				// 90/3 = 130; integer division drops any remainder.
				grid.cellHeight = cellInitHeight + appendHeight/(cellCount - 1);
			}
			else
			{
				Debug.LogError("Auto grid need more than 1 cell!");
			}
		}else
		{
			Debug.LogError("This script need a 'Grid' object!  GameObject : "+gameObject);
		}
	}
}
