/// <summary>
/// 按战船类型创建战船数据对象
/// </summary>
public class WarshipFactory
{
    public static AbsWarship CreateWarship(WarshipType type)
    {
        // Each call returns a new object of the class for that type.
        switch (type)
        {
            case WarshipType.DESTROYER:
                return new DestroyerWarship();
            case WarshipType.LCRUISER:
                return new LcruiserWarship();
            case WarshipType.LCARRIER:
                return new LcarrierWarship();
            // Any other type, including BATTLAIR and 0, gets a BattleWarship.
            default:
                return new BattleWarship();
        }
    }
}
