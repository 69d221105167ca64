/*
 * Shows either the player's bought numbers with a page counter (ShowState 0) or the past rounds'
 * winners (any other state), reading both lists from the lucky-treasure controller. Paging does
 * not change the text itself: it sends a request for the new page, and the text changes only when
 * OnRefresh runs again.
 */
using UnityEngine;

/// <summary>
/// 夺宝号码: the player's numbers page by page (state 0) or the past rounds (state 1)
/// </summary>
public class LuckyChakeNum : MonoBehaviour
{
    public UILabel labNums;
    public UILabel labPage;
    /// <summary>记录总数</summary>
    public int MaxCount;
    /// <summary>当前页</summary>
    public byte Page = 1;
    public byte ShowState = 0;

    LuckyTreasureController luckTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }

    public void SetState(byte state)
    {
        ShowState = state;
    }

    int PageCount
    {
        get
        {
            int size = luckTreasureController.PageSize > 0 ? luckTreasureController.PageSize : 1;
            // Ceiling division with a floor of 1: MaxCount 25 and PageSize 10 give 3, MaxCount 0
            // still gives 1, and a page size of 0 or less counts as 1.
            return Mathf.Max(1, (MaxCount + size - 1) / size);
        }
    }

    public void OnRefresh()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (ShowState == 0)
        {
            foreach (string num in luckTreasureController.PayNum)
                sb.Append(num).Append('\n');
            labPage.text = Page + "/" + PageCount;
        }
        else
        {
            foreach (OtherStageNum other in luckTreasureController.OtherList)
                sb.Append(string.Format(Config.ConfigString[11026], other.StageNum)).Append(' ').Append(other.RolleName).Append(' ').Append(other.WinNum).Append('\n');
            labPage.text = string.Empty;
        }
        labNums.text = sb.ToString();
    }

    public void OnNextPage()
    {
        if (Page < PageCount)
            ApplyPage((byte)(Page + 1));
    }

    public void OnPrevPage()
    {
        if (Page > 1)
            ApplyPage((byte)(Page - 1));
    }

    /// <summary>
    /// Page itself is not changed here; the request carries stage id, key, player id, page size and
    /// the target page, and nothing is sent when no entry is selected.
    /// </summary>
    void ApplyPage(byte page)
    {
        LuckyTreasureInfo info = luckTreasureController.CurrentLuckyTreasureInfo;
        if (info != null)
            LuckyTreasureAction.GetInstance().ApplayCheckNum(info.StageID, info.key, (int)luckTreasureController.player.id, luckTreasureController.PageSize, page);
    }

    public void OnClick()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
