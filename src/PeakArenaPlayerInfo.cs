/// <summary>
/// 巅峰对决玩家信息
/// </summary>
public class PeakArenaPlayerInfo : ArenaPlayerInfo
{
}
