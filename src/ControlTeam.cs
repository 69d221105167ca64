/// <summary>
/// 控制方（蓝方为己方阵营）
/// </summary>
public static class ControlTeam
{
    public const FightCamp Blue = FightCamp.Self;
}
