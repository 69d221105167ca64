/// <summary>
/// 爬塔福将（花星星买的加成）
/// </summary>
public class ClimbingBuffInfo
{
    public int index;
    public int costStar;
    //加成属性 FightPropertyType
    public byte propertyType;
    //加成万分比
    public int value;
}
