/// <summary>
/// 战斗结束后要跳转的界面
/// </summary>
public enum EndPanel
{
    /// <summary>
    /// Members take implicit values from 0 in this order, so inserting one shifts every later
    /// value.
    /// </summary>
    ShipHouse,
    ShipHouseDetail,
    ShipHouseRift,
    ShipHouseTeam,
    BluePrints,
    CaptainSchool,
    CaptainSkill,
    CaptainDetail,
    SailorLvUp,
    SailorDetail,
    Institute,
}
