/*
 * Sends the two notice requests and routes their replies to the player's NoticeController. Each
 * request carries no body and its reply id is one above it: 3301 is answered by 3302 (rolling
 * notices) and 3303 by 3304 (login notices). The single instance is created lazily on first use.
 */
using GameClientNet;
using Util;
public class NoticeAction : IAction
{
    public static NoticeAction instance;

    public static NoticeAction GetInstance()
    {
        if (instance == null)
        {
            instance = new NoticeAction();
        }
        return instance;
    }
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Ids other than the two replies are ignored.
        switch (msgId)
        {
            case 3302: OnApplyNoticeRoll(readBytes); break;
            case 3304: OnApplyNoticeLogin(readBytes); break;
        }
    }
    public void ApplyNoticeRoll()
    {
        NetMsg.SendMsg(3301, null);
    }
    public void OnApplyNoticeRoll(ByteBuffer readBytes)
    {
        NoticeController noticeController = (NoticeController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Notice);
        noticeController.OnApplyNoticeRoll(readBytes);
    }
    public void ApplyNoticeLogin()
    {
        NetMsg.SendMsg(3303, null);
    }
    public void OnApplyNoticeLogin(ByteBuffer readBytes)
    {
        NoticeController noticeController = (NoticeController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Notice);
        noticeController.OnApplyNotice(readBytes);
    }
}
