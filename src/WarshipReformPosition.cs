/// <summary>
/// 改装界面的页签
/// </summary>
public enum WarshipReformPosition
{
    ShipReform,
    EQUIPMENT,
    Awaken,
    ShipSoul,
    GodBless,
}
