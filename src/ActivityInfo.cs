/// <summary>
/// 活动公告: 标题、内容和序号
/// </summary>
public class ActivityInfo
{
    /// <summary>公告里提到的活动</summary>
    public enum ActivityType : byte
    {
        RMB_REWARD = (byte)global::ActivityType.PURCHASE_FRIST,
    }

    public string title;
    public string context;
    public byte index;
}
