/// <summary>
/// 资源关卡类型
/// </summary>
public enum ResourceGuankaType : byte
{
    /// <summary>
    /// Values start at 1.
    /// </summary>
    ResourceForBuilding = 1,
    ResourceForShip = 2,
    ResourceForCaptain = 3,
    ResourceForSeaStone = 4,
    ResourceForEquipment = 5,
}
