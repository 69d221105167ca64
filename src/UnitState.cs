/// <summary>
/// 单元升级状态（服务器以 byte 发送）
/// </summary>
public enum UnitState : byte
{
    NORMAL = 0,
    UPLEVELING = 1,
    WAITING = 2,
}
