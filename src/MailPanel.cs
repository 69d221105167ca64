/*
 * Shows the mail list and the selected mail's details. Show clears the selection and requests the
 * list; each reply leads to Refresh, which rebuilds everything from MailController and looks the
 * selection up by id, so it shows replaced mails. Selecting unread mail asks the server to mark it
 * read, and OnTake requests the attachment while it can be taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 邮件: the mail list, the chosen mail's text and its attachment to take
/// </summary>
public class MailPanel : BasePanel
{
    public UIGrid mailGrid;
    public GameObject noMailObj;
    public GameObject detailObj;
    public UILabel titleLabel;
    public UILabel senderLabel;
    public UILabel timeLabel;
    public UILabel contentLabel;
    public UIGrid attachGrid;
    public GameObject takeBtn;
    public GameObject takenObj;

    private UIItemListPool mailPool = new UIItemListPool();
    private UIItemListPool attachPool = new UIItemListPool();
    /// <summary>
    /// -1 means no selection; GetMail returns null for it, which hides the details.
    /// </summary>
    private int selectId = -1;

    MailController mailController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL) as MailController; }
    }

    public override IEnumerator Init()
    {
        mailPool.Init(Config.MailItem, 0, mailGrid.gameObject);
        attachPool.Init(Config.CurrencyOrItem, 0, attachGrid.gameObject);
        return base.Init();
    }

    public override IEnumerator Show()
    {
        selectId = -1;
        MailAction.GetInstance().ApplyMailList();
        return base.Show();
    }

    public override void Refresh()
    {
        NGUITools.SetActive(noMailObj, mailController.mailList.Count == 0);
        mailPool.Refresh(mailController.mailList, "SetItemValue");
        MailData mail = mailController.GetMail(selectId);
        NGUITools.SetActive(detailObj, mail != null);
        NGUITools.SetActive(takeBtn, mail != null && mail.CanTake);
        // The taken marker shows only for mail that has attachments and isTaken 1; mail without
        // attachments shows neither button nor marker.
        NGUITools.SetActive(takenObj, mail != null && mail.attachments.Count > 0 && mail.isTaken == 1);
        // Attachment items are filled through SetItem rather than SetItemValue.
        attachPool.Refresh(mail != null ? mail.attachments : new List<RewardData>(), "SetItem");
        titleLabel.text = mail != null ? mail.title : string.Empty;
        senderLabel.text = mail != null ? mail.sender : string.Empty;
        timeLabel.text = mail != null ? TimeManager.ToStringDateAndTime(mail.time * 1000L) : string.Empty;
        contentLabel.text = mail != null ? mail.content : string.Empty;
    }

    /// <summary>选中一封邮件, 未读的告诉服务器已读</summary>
    public void OnSelect(MailData mail)
    {
        selectId = mail.id;
        if (mail.isRead == 0)
        {
            MailAction.GetInstance().ApplyReadMail(mail.id);
        }
        // Refreshes at once with the old read flag; the new marker clears only when a reply
        // updates the stored mail.
        Refresh();
    }

    /// <summary>领取附件</summary>
    public void OnTake()
    {
        MailData mail = mailController.GetMail(selectId);
        // CanTake is checked again so an already taken attachment is not requested.
        if (mail != null && mail.CanTake)
        {
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);
            MailAction.GetInstance().ApplyTakeAttachment(mail.id);
        }
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
        MusicManager.instance.Play(AudioConfig.UI_Return_BT, null);
    }
}
