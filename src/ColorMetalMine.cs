/// <summary>
/// 有色金属矿
/// </summary>
public class ColorMetalMine : AbsMineConstruction
{
    /// <summary>
    /// Its only member, which reports this mine's building type as COLORMETALMINE.
    /// </summary>
    public override BuildingType getBuildingType()
    {
        return BuildingType.COLORMETALMINE;
    }
}
