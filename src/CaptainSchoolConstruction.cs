/// <summary>
/// Function building whose only behaviour of its own is reporting BuildingType.CAPTAINSCHOOL as its
/// type.
/// </summary>
public class CaptainSchoolConstruction : FunctionConstruction
{
    public CaptainSchoolConstruction()
   {
   }

    /// <summary>
    /// 获取此建筑类型
    /// </summary>
    /// <returns></returns>
    public override BuildingType getBuildingType()
    {
        return BuildingType.CAPTAINSCHOOL;
    }
}
