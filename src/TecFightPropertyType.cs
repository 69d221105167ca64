/// <summary>
/// 公会科技加成的属性类型
/// </summary>
public enum TecFightPropertyType
{
    /// <summary>
    /// No member has value 0, so a default-initialized field names none.
    /// </summary>
    AtkPower = 1,
    Hp = 2,
    Hit = 3,
    Dodge = 4,
    Crit = 5,
    ResistCrit = 6,
    Range = 7,
    MoveSpeed = 8,
    SetGuildLv = 9,
}
