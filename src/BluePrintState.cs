/// <summary>
/// 图纸状态
/// </summary>
public enum BluePrintState : byte
{
    NODEVELOP = 0,  // 未研发
    DEVELOPING = 1, // 研发中
    DEVELOPED = 2,  // 已研发
    HAVE = 3,       // 已拥有
}
