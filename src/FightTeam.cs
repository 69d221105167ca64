/// <summary>
/// 战斗队伍（self 为己方阵营）
/// </summary>
public static class FightTeam
{
    public const FightCamp self = FightCamp.Self;
}
