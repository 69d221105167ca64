/// <summary>
/// 按港口类型创建港口及其建筑
/// </summary>
public class HarbourFactory
{
    public static AbsHarbour createIsland(HarbourType type)
    {
        switch (type)
        {
            case HarbourType.NORMAL:
                return new NormalHarbour();
            // Any type other than NORMAL yields null, so callers must check the result.
            default:
                return null;
        }
    }
}
