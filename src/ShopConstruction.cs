/// <summary>
/// Function building whose only behaviour of its own is reporting BuildingType.SHOP as its type.
/// </summary>
public class ShopConstruction : FunctionConstruction
{
    public ShopConstruction()
    {
    }

    /// <summary>
    /// 获取此建筑类型
    /// </summary>
    /// <returns></returns>
    public override BuildingType getBuildingType()
    {
        return BuildingType.SHOP;
    }
}
