/// <summary>
/// 战斗状态
/// </summary>
public enum FightStatus
{
    Pause,
    Battle,
    UseSkill,
    End,
}
