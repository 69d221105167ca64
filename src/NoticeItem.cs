/*
 * Fills a notice row: the title in one label, and the text followed by start and end time lines in
 * the other. GetItemValue returns the component, not the notice.
 */
using UnityEngine;

public class NoticeItem : MonoBehaviour ,IItemValue
{
    public UILabel Title;
    public UILabel  Text;
    public void SetItemValue(object item)
    {
        NoticeInfo Info = (NoticeInfo)item;
        Title.text = Info.Title;
        Text.text = Info.Text + "\n活动开始时间" + Info.StartTime + "\n活动结束时间" + Info.EndTime;
    }
    public object GetItemValue()
    {
        return this;
    }
}
