/// <summary>
/// 战舰属性变化的来源
/// </summary>
public enum PropertyChangeSource
{
    /// <summary>
    /// Members have no explicit values, so they run from 0 to 6.
    /// </summary>
    WarshipReform,
    SailorLvUp,
    OpenCaptainSkill,
    EquipSailor,
    EquipCaptain,
    CaptainSkillLvUp,
    AwakenLevel,
}
