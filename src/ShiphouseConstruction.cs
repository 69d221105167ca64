/// <summary>
/// Function building whose only behaviour of its own is reporting BuildingType.SHIPHOUSE as its
/// type.
/// </summary>
public class ShiphouseConstruction : FunctionConstruction
{
    public ShiphouseConstruction()
    {
    }

    /// <summary>
    /// 获取此建筑类型
    /// </summary>
    /// <returns></returns>
    public override BuildingType getBuildingType()
    {
        return BuildingType.SHIPHOUSE;
    }
}
