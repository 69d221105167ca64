/*
 * Turns the list pool into a paged view. Init fixes the page size to the number of items created,
 * and Refresh binds only the current page's slice of the list into those items. Page moves fetch
 * the full data list again through the delegate from SetDelegate and reuse its stored message
 * names. SetDelegate must therefore be called before AddPage, SubPage or any page count query.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIItemPagePool : UIItemListPool
{
    public delegate IList ItemDataListDelegate();
    public delegate void PageRefreshDelegate();

    public ItemDataListDelegate itemDataListDelegate;
    public PageRefreshDelegate pageRefreshDelegate;


    public string mItemFinishCall = string.Empty;
    public string mItemFinishCallNull = string.Empty;


    int pageItemCount = 0;
    int curPage = 0;
    public override void Init(string itemPath, int count, GameObject parent)
    {
        base.Init(itemPath, count, parent);
        // Page size equals the items created; GetMaxPage divides by it, so a count of 0 makes that
        // call throw.
        pageItemCount = count;
    }

    /// <summary>
    /// 设置当前页数据代理，刷新时调用
    /// </summary>
    public void SetDelegate(ItemDataListDelegate tItemDataListDelegate, PageRefreshDelegate tPageRefreshDelegate, string itemFinishCall, string itemFinishCallNull = "")
    {
        mItemFinishCall = itemFinishCall;
        mItemFinishCallNull = itemFinishCallNull;
        itemDataListDelegate = tItemDataListDelegate;
        pageRefreshDelegate = tPageRefreshDelegate;
    }

    public override List<GameObject> Refresh(IList list, string itemFinishCall = "SetItemValue", string itemFinishCallNull = "")
    {
        //参数中列表的总数
        int count = list.Count;

        // Clamping uses the delegate's list, not the list passed in. With an empty list the
        // maximum is 0, so curPage becomes -1 and then 0.
        if (curPage >= GetMaxPage())
        {
            curPage = GetMaxPage() - 1;
        }
        if (curPage < 0)
        {
            curPage = 0;
        }

        List<GameObject> parentObjs = GetItemList();

        // For example, with 6 per page, curPage 2 and 15 entries, 12 are skipped and count2
        // becomes 3, so items 3–5 are hidden below.
        int skipCount = pageItemCount * curPage;
        int count2 = pageItemCount;

        if (skipCount + count2 > list.Count)
        {
            count2 = list.Count - skipCount;
        }

        //添加数据
        for (int i = 0; i < count2; i++)
        {
            //显示Item
            if (i < parentObjs.Count)
            {
                if (!parentObjs[i].activeSelf)
                {
                    NGUITools.SetActive(parentObjs[i], true);
                }
            }

            //数据传入Item并由itemFinishCall指定的方法执行数据的绑定
            if ((list[skipCount + i] != null) && parentObjs[i].gameObject.activeInHierarchy)
            {
                parentObjs[i].SendMessage(itemFinishCall, list[skipCount + i]);
            }
            else if (!itemFinishCallNull.Equals(string.Empty) && parentObjs[i].gameObject.activeInHierarchy)
            {
                parentObjs[i].SendMessage(itemFinishCallNull);
            }
        }

        //将剩下空闲的Item隐藏，节省系统开销
        for (int i = count2; i < parentObjs.Count; i++)
        {
            NGUITools.SetActive(parentObjs[i].gameObject, false);
        }
        return parentObjs;
    }


    /// <summary>
    /// 加一页
    /// </summary>
    public void AddPage()
    {
        IList lists = itemDataListDelegate();

        // The page moves and the view is redrawn only when a next page exists. The refresh
        // delegate runs after the items are bound.
        if (curPage + 1 < GetMaxPage())
        {
            curPage++;
            Refresh(lists, mItemFinishCall, mItemFinishCallNull);
            if (pageRefreshDelegate != null)
            {
                pageRefreshDelegate();
            }
        }
    }

    /// <summary>
    /// 减一页
    /// </summary>
    public void SubPage()
    {
        IList lists = itemDataListDelegate();

        // Moves back only from page 1 or later, then redraws the same way as AddPage.
        if (curPage - 1 >= 0)
        {
            curPage--;
            Refresh(lists, mItemFinishCall, mItemFinishCallNull);
            if (pageRefreshDelegate != null)
            {
                pageRefreshDelegate();
            }
        }
    }

    /// <summary>
    /// 判断是否还能加一页
    /// </summary>
    public bool IsCanAddPage()
    {
        IList lists = itemDataListDelegate();

        if (curPage + 1 < GetMaxPage())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断是否还能减一页
    /// </summary>
    public bool IsCanSubPage()
    {
        if (curPage - 1 >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取总页数
    /// </summary>
    public int GetMaxPage()
    {
        IList lists = itemDataListDelegate();
        // This is ceiling division: 13 entries at 6 per page give 2 + 1 = 3 pages, and an empty
        // list gives 0.
        int pageCount = lists.Count / pageItemCount;
        pageCount += (lists.Count % pageItemCount) > 0 ? 1 : 0;
        return pageCount;
    }


    /// <summary>
    /// 获取当前页（数1开始）
    /// </summary>
    public int GetCurPage()
    {
        // Returns the page number counted from 1, so it is shown next to GetMaxPage in GetPageStr
        // as, for example, "2/3".
        return curPage + 1;
    }

    /// <summary>
    /// 返回当前页面及总页面
    /// </summary>
    public string GetPageStr()
    {
        IList lists = itemDataListDelegate();
        return GetCurPage() + "/" + GetMaxPage();
    }

    /// <summary>
    /// 重置当前页数
    /// </summary>
    public void ResetPage()
    {
        // This does not redraw; the next Refresh shows the first page.
        curPage = 0;
    }
}
