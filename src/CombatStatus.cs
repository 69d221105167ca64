/// <summary>
/// 战斗中的损伤状态
/// </summary>
public enum CombatStatus
{
    Normal,
    CatchFire,
    Wreck,
}
