/// <summary>
/// Function building whose only behaviour of its own is reporting BuildingType.BARRACKS as its
/// type.
/// </summary>
public class BarracksConstruction : FunctionConstruction
{
    public BarracksConstruction()
    {
    }

    /// <summary>
    /// 获取此建筑类型
    /// </summary>
    /// <returns></returns>
    public override BuildingType getBuildingType()
    {
        return BuildingType.BARRACKS;
    }
}
