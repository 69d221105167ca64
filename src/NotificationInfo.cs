/// <summary>
/// 本地推送 (a row of Data/notification)
/// </summary>
public class NotificationInfo
{
    public int id;
    public string title;
    public string content;
    /// <summary>1: 定时重复推送</summary>
    public int repeatSign;
    public int fixedWeek;
    public int fixedHour;
    public int fixedMin;
    /// <summary>重复间隔</summary>
    public int inteval;

    public bool isRepeatNotifi
    {
        get { return repeatSign == 1; }
    }
}
