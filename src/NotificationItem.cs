using UnityEngine;

/// <summary>
/// 推送设置列表的一项: a row of Data/notification (its title and content) and whether it is on for this device
/// </summary>
public class NotificationItem : MonoBehaviour, IItemValue
{
    public UILabel titleLabel;
    public UILabel contentLabel;
    public UISlider sliderSwitch;
    private NotificationInfo info;

    public void SetItemValue(object item)
    {
        info = (NotificationInfo)item;
        titleLabel.text = info.title;
        contentLabel.text = info.content;
        sliderSwitch.value = NotificationManager.GetInstance().GetNotificationState(info.id);
    }

    public object GetItemValue()
    {
        return info;
    }
}
