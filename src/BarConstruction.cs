/// <summary>
/// Function building whose only behaviour of its own is reporting BuildingType.BAR as its type.
/// </summary>
public class BarConstruction : FunctionConstruction
{
    public BarConstruction()
    {
    }

    /// <summary>
    /// 获取此建筑类型
    /// </summary>
    /// <returns></returns>
    public override BuildingType getBuildingType()
    {
        return BuildingType.BAR;
    }
}
