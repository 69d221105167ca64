/// <summary>
/// 军情任务数据
/// </summary>
public class MilitaryTaskData
{
    public ushort taskId;
    public int completeNum;//完成的次数
    public byte finishSign;//1已完成0未完成
    public byte claimedSign;//1已领取0未领取
}
