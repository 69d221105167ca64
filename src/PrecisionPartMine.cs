/// <summary>
/// 精密零件厂
/// </summary>
public class PrecisionPartMine : AbsMineConstruction
{
    /// <summary>
    /// Reports this mine construction's type as the precision part factory.
    /// </summary>
    public override BuildingType getBuildingType()
    {
        return BuildingType.PRECISIONPARTMINE;
    }
}
