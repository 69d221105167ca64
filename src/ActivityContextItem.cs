/*
 * A row showing an activity's title and text and, when a progress label is set, "index+1:
 * finishNum". SetIndex must come before SetItemValue for that number to be right, so index 0 with
 * finishNum 3 shows "1: 3".
 */
using UnityEngine;

/// <summary>
/// 限时活动一档的说明 (for one activity type): its title, text and progress
/// </summary>
public class ActivityContextItem : MonoBehaviour, IItemValue
{
    public ActivityType activityType;
    public UILabel labTitle;
    public UILabel labContext;
    public UILabel labProgress;

    private LimitActivityData data;
    private int index;

    public void SetIndex(int index)
    {
        this.index = index;
    }

    public void SetItemValue(object item)
    {
        data = (LimitActivityData)item;
        labTitle.text = data.title;
        labContext.text = data.context;
        if (labProgress != null)
            labProgress.text = (index + 1) + ": " + data.finishNum;
    }

    public object GetItemValue()
    {
        return data;
    }
}
