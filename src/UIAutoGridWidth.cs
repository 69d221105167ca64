/*
 * On Awake, widens the grid cells so the extra screen width from BasePanel.AppendWidth is spread
 * across the gaps between cells, optionally reduced to a half or a quarter.
 */
using UnityEngine;

public class UIAutoGridWidth : MonoBehaviour {
	public  int cellInitWidth;
	public  bool isUseHalfScreen;
	public  bool isUseFourScreen;
	public  int defaultCellCount;
	// Use this for initialization
	void Awake () {
		UIGrid grid = GetComponent<UIGrid>();
		if(grid != null)
		{
			int cellCount = grid.transform.childCount;
			if(cellCount - 1 <= 0)
				cellCount = defaultCellCount;

			int appendWidth = BasePanel.AppendWidth;

			// The half option takes precedence over the quarter option; the shifts divide by 2 and
			// by 4.
			if(isUseHalfScreen)
				appendWidth = appendWidth>>1;
			else if(isUseFourScreen)
				appendWidth = appendWidth>>2;
			if(cellCount - 1 > 0)
			{
				// With cellInitWidth 200, an extra width of 120 (quartered to 30) and 4 cells, the
				// result is 200 + 30/3 = 210.
				grid.cellWidth = cellInitWidth + appendWidth/(cellCount - 1);
			}
			else
			{
				Debug.LogError("Auto grid need more than 1 cell!");
			}
		}else
		{
			Debug.LogError("This script need a 'Grid' object!");
		}
	}
}
