/// <summary>
/// 一条公告
/// </summary>
public class Announce
{
    public string title;
    public string content;
}
