/// <summary>
/// 邮件控制器: whether the player has unread mail
/// </summary>
public class MailController : IHandler
{
    public bool newMail;
    bool initFinish;

    public HandlerType GetHanderType()
    {
        return HandlerType.MAIL;
    }

    public void Init(Player oPlayer)
    {
        newMail = false;
        initFinish = false;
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
}
