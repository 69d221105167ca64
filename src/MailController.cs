/*
 * Keeps the player's mail state: an unread-mail flag and the mail list that MailAction fills.
 * IsEnd sends the state request once after each Init, and SetMail updates or appends a mail by id.
 */
using System.Collections.Generic;

/// <summary>
/// 邮件控制器: whether the player has unread mail, and the mail list the server last sent
/// </summary>
public class MailController : IHandler
{
    public bool newMail;
    bool initFinish;
    public List<MailData> mailList = new List<MailData>();

    public HandlerType GetHanderType()
    {
        return HandlerType.MAIL;
    }

    public void Init(Player oPlayer)
    {
        newMail = false;
        initFinish = false;
        mailList.Clear();
    }

    /// <summary>第一次询问时向服务器请求邮件状态</summary>
    public bool IsEnd()
    {
        if (!initFinish)
        {
            initFinish = true;
            MailAction.GetInstance().ApplyMailState();
        }
        return true;
    }

    public MailData GetMail(int id)
    {
        // Returns null for an unknown id, which MailPanel relies on for its -1 "no selection" id.
        return mailList.Find(m => m.id == id);
    }

    /// <summary>服务器发来的一封邮件替换列表里的同一封</summary>
    public void SetMail(MailData mail)
    {
        int i = mailList.FindIndex(m => m.id == mail.id);
        // A mail not yet in the list is appended at the end.
        if (i >= 0) mailList[i] = mail;
        else mailList.Add(mail);
    }
}
