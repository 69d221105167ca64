/// <summary>
/// 巅峰竞技场多轮战斗的比分状态
/// </summary>
public enum BattleState
{
    /// <summary>
    /// none is 0; the other states follow in declared order.
    /// </summary>
    none,
    Self_Enemy_0_1,
    Self_Enemy_1_0,
    Self_Enemy_0_2,
    Self_Enemy_1_1,
    Enemy_Self_1_1,
    Self_Enemy_2_0,
}
