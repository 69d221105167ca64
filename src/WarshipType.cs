/// <summary>
/// 战舰类型（0 表示不限类型）
/// </summary>
public enum WarshipType
{
    BATTLAIR = 1,   // 战列舰
    DESTROYER = 2,  // 驱逐舰
    LCRUISER = 3,   // 巡洋舰
    LCARRIER = 4,   // 航母
}
