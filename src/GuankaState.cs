/// <summary>
/// 关卡/章节开启状态
/// </summary>
public enum GuankaState : byte
{
    CLOSE = 0,
    OPEN = 1,
    PASS = 2,
}
