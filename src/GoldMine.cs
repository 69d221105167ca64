/// <summary>
/// 金矿
/// </summary>
public class GoldMine : AbsMineConstruction
{
    /// <summary>
    /// Returns GOLDMINE as this building's type; everything else is inherited from
    /// AbsMineConstruction.
    /// </summary>
    public override BuildingType getBuildingType()
    {
        return BuildingType.GOLDMINE;
    }
}
