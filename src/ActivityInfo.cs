/// <summary>
/// 活动公告: 标题、内容和序号 (sorted by the index)
/// </summary>
public class ActivityInfo : System.IComparable<ActivityInfo>
{
    /// <summary>公告里提到的活动</summary>
    public enum ActivityType : byte
    {
        RMB_REWARD = (byte)global::ActivityType.PURCHASE_FRIST,
    }

    public string title;
    public string context;
    public byte index;

    public int CompareTo(ActivityInfo other)
    {
        return index.CompareTo(other.index);
    }
}
