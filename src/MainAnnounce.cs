/// <summary>
/// 登录服务器下发的头条公告（getHeadlines 的 list 中的一项）
/// </summary>
public class MainAnnounce
{
    public string title;
    public string content;
}
