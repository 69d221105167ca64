/// <summary>船长技能种类</summary>
public enum CaptainSpellType
{
    /// <summary>
    /// NONE is 0, the default of an unset CaptainSpellType field.
    /// </summary>
    NONE = 0,
    SPECIAL = 1,
    PROMOTE = 2,
}
