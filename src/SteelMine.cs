/// <summary>
/// 精铁矿
/// </summary>
public class SteelMine : AbsMineConstruction
{
    /// <summary>
    /// Identifies this mine construction as the steel mine building type.
    /// </summary>
    public override BuildingType getBuildingType()
    {
        return BuildingType.STEELMINE;
    }
}
