/*
 * One row of the mail list, filled by the list pool through SetItemValue; clicking it hands its
 * mail to MailPanel.OnSelect.
 */
using UnityEngine;

/// <summary>
/// 邮件列表的一项: title, sender, time; newObj while unread, attachObj while the attachment is not taken
/// </summary>
public class MailItem : MonoBehaviour, IItemValue
{
    public UILabel titleLabel;
    public UILabel senderLabel;
    public UILabel timeLabel;
    public GameObject newObj;
    public GameObject attachObj;

    private MailData mail;

    public void SetItemValue(object item)
    {
        mail = (MailData)item;
        titleLabel.text = mail.title;
        senderLabel.text = mail.sender;
        // Mail time is in seconds; multiplying by 1000L gives milliseconds as a long, so large
        // times do not overflow int.
        timeLabel.text = TimeManager.ToStringDateAndTime(mail.time * 1000L);
        NGUITools.SetActive(newObj, mail.isRead == 0);
        NGUITools.SetActive(attachObj, mail.CanTake);
    }

    public object GetItemValue()
    {
        return mail;
    }

    /// <summary>打开这封邮件</summary>
    public void OnClick()
    {
        MailPanel panel = PanelManager.GetInstance().GetPanel(Config.MailPanel) as MailPanel;
        // Does nothing if the mail panel is not found or no mail has been set yet.
        if (panel != null && mail != null)
        {
            panel.OnSelect(mail);
        }
    }
}
