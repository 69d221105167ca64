/// <summary>
/// 一条属性加成（类型 + 数值）
/// </summary>
public class BuffVauleData
{
    public FightPropertyType fightPropertyType;
    public float tVaule;
}
