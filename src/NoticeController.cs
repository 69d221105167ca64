/*
 * Keeps the rolling and login notice lists the server sends. Init sends both requests and marks
 * itself finished straight away, so IsEnd is true before any reply has arrived. Each reply
 * replaces its list wholesale: a leading byte gives the count (0 to 255) and each field is read
 * with ReadStringByInt16.
 */
using GameClientNet;
using System.Collections.Generic;
using Util;
public class NoticeController : IHandler
{
    public enum NoticeType
    {
        NoticeRolling,
        NoticeLogin
    }

    private Player player;
    public List<NoticeInfo> NoticeLogin = new List<NoticeInfo>();
    public List<NoticeInfo> NoticeRoll = new List<NoticeInfo>();
    public bool isInitFinish = false;

    public HandlerType GetHanderType()
    {
        return HandlerType.Notice;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
        NoticeAction.GetInstance().ApplyNoticeLogin();
        NoticeAction.GetInstance().ApplyNoticeRoll();
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    public void OnApplyNoticeRoll(ByteBuffer readBytes)
    {
        // Rolling entries carry only Text; their other fields stay null.
        NoticeRoll.Clear();
        byte NoticeCount;
        readBytes.ReadByte(out NoticeCount);
        for (int i = 0; i < NoticeCount; i++)
        {
            NoticeInfo Info = new NoticeInfo();
            readBytes.ReadStringByInt16(out Info.Text);
            NoticeRoll.Add(Info);
        }
    }
    public void OnApplyNotice(ByteBuffer readBytes)
    {
        // Login entries are read as Title, Text, StartTime, EndTime in that order, and afterwards
        // the current panel is refreshed, which rolling replies do not do.
        NoticeLogin.Clear();
        byte NoticeCount;
        readBytes.ReadByte(out NoticeCount);
        for (int i = 0; i < NoticeCount; i++)
        {
            NoticeInfo Info = new NoticeInfo();
            readBytes.ReadStringByInt16(out Info.Title);
            readBytes.ReadStringByInt16(out Info.Text);
            readBytes.ReadStringByInt16(out Info.StartTime);
            readBytes.ReadStringByInt16(out Info.EndTime);
            NoticeLogin.Add(Info);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
public class NoticeInfo
{
    public string Title;
    public string Text;
    public string StartTime;
    public string EndTime;
}
