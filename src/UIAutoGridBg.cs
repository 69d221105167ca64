/*
 * Each frame, when the grid's child count changes, sets the background height to startHeight plus
 * the number of rows times cellHeight.
 */
using UnityEngine;

public class UIAutoGridBg : MonoBehaviour {
	public UIWidget bg;
	public UIGrid  grid;
	public int     startHeight;
	private int    count;

	// Use this for initialization
	void Start () {
		if(bg == null)
		{
			bg = GetComponent<UIWidget>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(bg != null)
		{
			if(count != grid.GetChildList().Count)
			{
				count = grid.GetChildList().Count;

				int lines = 1;
				if(grid.maxPerLine > 0)
				{
					// Ceiling division: 7 children at 3 per line gives 3 lines. A maxPerLine of 0
					// counts as a single line.
					lines = count/grid.maxPerLine + (count%grid.maxPerLine>0?1:0);
				}
				bg.height = (int)(startHeight + lines*grid.cellHeight);
			}
		}	
	}
}
