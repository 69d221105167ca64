/// <summary>
/// 舰队状态（服务器以 byte 发送）
/// </summary>
public enum ShipTeamState : byte
{
    Free = 0,
    Fighting = 1,
}
