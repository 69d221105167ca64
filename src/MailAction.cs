using UnityEngine;
using Util;
using GameClientNet;

/// <summary>
/// 邮件: 9761 asks whether there is unread mail (9762, also pushed when mail arrives)
/// </summary>
public class MailAction : IAction
{
    public const ushort APPLY_STATE = 9761;
    public const ushort ON_STATE = 9762;

    static MailAction instance;

    public static MailAction GetInstance()
    {
        if (instance == null)
            instance = new MailAction();
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        if (msgId != ON_STATE)
        {
            Debug.Log("MailAction: not found msgid " + msgId);
            return;
        }
        byte hasNew;
        readBytes.ReadByte(out hasNew);
        MailController mailController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL) as MailController;
        mailController.newMail = hasNew == 1;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyMailState()
    {
        NetMsg.SendMsg(APPLY_STATE);
    }
}
