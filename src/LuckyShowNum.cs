/*
 * Shows either the player's ticket numbers (ShowState 0) or past rounds' winners (ShowState 1),
 * reading both lists from the lucky-draw controller. InitData must run before OnRefresh, and
 * callers pick the mode with SetState before they call OnRefresh.
 */
using UnityEngine;

public class LuckyShowNum : MonoBehaviour {

    public UIGrid NumGrid;
    public UIItemListPool NumItem;
    public UIItemListPool OtherNum;
    public UIScrollBar scorollBar;

    public byte ShowState = 0;
    

	// Use this for initialization
	public void InitData () {

        NumItem = new UIItemListPool();
        OtherNum = new UIItemListPool();
        NumItem.Init(Config.LuckyNumItem, 4, NumGrid.gameObject);
        OtherNum.Init(Config.LuckyOtherNumItem, 4, NumGrid.gameObject);
	}
	
    public void OnRefresh() {
        if (ShowState == 0)
        {
            // PayNum holds only the page from the last 9200 reply, so only that page's numbers are
            // drawn.
            var list = luckTreasureController.PayNum;
            var items = this.NumItem.Refresh(list.Count);
            for (int i = 0; i < items.Count; i++)
            {
                // Each ticket row keeps its number label as the second child of the pooled item.
                UILabel label = items[i].transform.GetChild(1).GetComponent<UILabel>();
                label.text = list[i];
            }
            this.NumGrid.Reposition();
        }
        else if(ShowState == 1)
        {
            var list = luckTreasureController.OtherList;
            this.NumItem.Refresh(0);
            var items = this.OtherNum.Refresh(list.Count);
            for (int i = 0; i < items.Count; i++)
            {
                LuckyOtherStageNumItem item = items[i].GetComponent<LuckyOtherStageNumItem>();
                item.SetItemValue(list[i]);
            }
            this.NumGrid.Reposition();
        }
    }

    public void SetState(byte state) {
        this.ShowState = state;
    }

    /// <summary>
    /// Closing only hides the object; the pools and rows stay for the next OnRefresh.
    /// </summary>
    public void OnClick() {
        NGUITools.SetActive(this.gameObject, false);
    }

    private LuckyTreasureController luckTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }
}
