/*
 * A notice row that shows one ActivityInfo's title and context text and returns that same object
 * from GetItemValue.
 */
using UnityEngine;

/// <summary>
/// 公告里的一条活动: 标题和内容 (NoticeItemGroup's rows)
/// </summary>
public class ActivityItem : MonoBehaviour, IItemValue
{
    public UILabel labTitle;
    public UILabel labContext;
    private ActivityInfo info;

    public void SetItemValue(object item)
    {
        info = (ActivityInfo)item;
        labTitle.text = info.title;
        labContext.text = info.context;
    }

    public object GetItemValue()
    {
        return info;
    }
}
