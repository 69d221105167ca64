/// <summary>
/// 单元所属系统
/// </summary>
public enum UnitSystemType : byte
{
    ARTILLERY = 1,  // 火炮
    HULL = 2,       // 船体
    POWER = 3,      // 动力
    AID = 4,        // 辅助
}
