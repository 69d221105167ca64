/// <summary>
/// 石油矿
/// </summary>
public class OilMine : AbsMineConstruction
{
    /// <summary>
    /// Reports this mine's building type as OILMINE.
    /// </summary>
    public override BuildingType getBuildingType()
    {
        return BuildingType.OILMINE;
    }
}
