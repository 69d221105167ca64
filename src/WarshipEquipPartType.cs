/// <summary>
/// 战舰装备部位
/// </summary>
public enum WarshipEquipPartType
{
    /// <summary>
    /// Numbering starts at 1; no part is declared for 0.
    /// </summary>
    PART_COMMON_1 = 1,
    PART_COMMON_2 = 2,
    PART_COMMON_3 = 3,
    PART_WARSHIP_1 = 4,
    PART_WARSHIP_2 = 5,
    PART_CV_1 = 6,
    PART_CV_2 = 7,
}
