/*
 * Client side of the mail protocol: four Apply methods send requests, and ProcessMessage parses
 * each reply into MailController and then refreshes the current panel. A list reply replaces the
 * whole stored list, while read and take replies carry one mail that SetMail swaps in by id.
 * ReadMail is the shared reader for the mail record layout.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using GameClientNet;

/// <summary>
/// 邮件: 9761 asks whether there is unread mail (9762, also pushed when mail arrives); 9763 the list (9764), 9765 read one (9766), 9767 take its attachment (9768)
/// </summary>
public class MailAction : IAction
{
    public const ushort APPLY_STATE = 9761;
    public const ushort ON_STATE = 9762;
    public const ushort APPLY_LIST = 9763;
    public const ushort ON_LIST = 9764;
    public const ushort READ_MAIL = 9765;
    public const ushort ON_READ_MAIL = 9766;
    public const ushort TAKE_ATTACHMENT = 9767;
    public const ushort ON_TAKE_ATTACHMENT = 9768;

    static MailAction instance;

    public static MailAction GetInstance()
    {
        if (instance == null)
            instance = new MailAction();
        return instance;
    }

    MailController mailController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL) as MailController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case ON_STATE:
                byte hasNew;
                readBytes.ReadByte(out hasNew);
                // Only a byte of 1 means unread mail exists.
                mailController.newMail = hasNew == 1;
                break;
            case ON_LIST:
                ushort count;
                // The mail count is a ushort, so a list holds at most 65535 mails.
                readBytes.ReadUInt16(out count);
                // Cleared before filling, so each list reply replaces the old list.
                mailController.mailList.Clear();
                for (int i = 0; i < count; i++)
                    mailController.mailList.Add(ReadMail(readBytes));
                break;
            case ON_READ_MAIL:
                mailController.SetMail(ReadMail(readBytes));
                break;
            case ON_TAKE_ATTACHMENT:
                // The updated mail replaces the stored one, and its full attachment list is shown
                // as a gained-item tip.
                MailData mail = ReadMail(readBytes);
                mailController.SetMail(mail);
                TipManager.GetInstance().ShowAddItem(mail.attachments);
                break;
            default:
                Debug.Log("MailAction: not found msgid " + msgId);
                // Returns instead of breaking, so unknown ids skip the panel refresh that every
                // known reply reaches.
                return;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>id, title, sender, text, time, read, taken, then the attachment: count, per reward type, id, count</summary>
    static MailData ReadMail(ByteBuffer readBytes)
    {
        MailData mail = new MailData();
        readBytes.ReadInt32(out mail.id);
        readBytes.ReadStringByInt16(out mail.title);
        readBytes.ReadStringByInt16(out mail.sender);
        readBytes.ReadStringByInt16(out mail.content);
        readBytes.ReadInt32(out mail.time);
        readBytes.ReadByte(out mail.isRead);
        readBytes.ReadByte(out mail.isTaken);
        // The attachment count is a byte; each attachment uses the same type/id/count layout as
        // LuckyDrawAction.ReadReward.
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            RewardData data = new RewardData();
            readBytes.ReadByte(out data.rewardType);
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            mail.attachments.Add(data);
        }
        return mail;
    }

    public void ApplyMailState()
    {
        NetMsg.SendMsg(APPLY_STATE);
    }

    public void ApplyMailList()
    {
        NetMsg.SendMsg(APPLY_LIST);
    }

    public void ApplyReadMail(int id)
    {
        ByteBuffer buff = new ByteBuffer();
        buff.WriteInt32(id);
        NetMsg.SendMsg(READ_MAIL, buff);
    }

    public void ApplyTakeAttachment(int id)
    {
        ByteBuffer buff = new ByteBuffer();
        buff.WriteInt32(id);
        NetMsg.SendMsg(TAKE_ATTACHMENT, buff);
    }
}
