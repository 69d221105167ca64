/// <summary>
/// 普通港口：主基地、学院、商店、作战中心、船坞、五座矿、酒吧、研究院、兵营
/// </summary>
public class NormalHarbour : AbsHarbour
{
    /// <summary>
    /// Sets the harbour id from HarbourType.NORMAL and adds thirteen buildings: the main base, the
    /// school, shop, fight house and ship house, five mines, the bar, the graduate school and the
    /// barracks.
    /// </summary>
    public NormalHarbour()
    {
        id = (int)HarbourType.NORMAL;
        AddBuilding(BuildingType.MAINBASE);
        AddBuilding(BuildingType.CAPTAINSCHOOL);
        AddBuilding(BuildingType.SHOP);
        AddBuilding(BuildingType.FIGHTHOUSE);
        AddBuilding(BuildingType.SHIPHOUSE);
        AddBuilding(BuildingType.GOLDMINE);
        AddBuilding(BuildingType.STEELMINE);
        AddBuilding(BuildingType.OILMINE);
        AddBuilding(BuildingType.COLORMETALMINE);
        AddBuilding(BuildingType.PRECISIONPARTMINE);
        AddBuilding(BuildingType.BAR);
        AddBuilding(BuildingType.GRADUATESCHOOL);
        AddBuilding(BuildingType.BARRACKS);
    }
}
