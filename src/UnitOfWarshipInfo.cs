/// <summary>
/// 战船某类部件的配置：类型、数量、默认部件 id
/// </summary>
public class UnitOfWarshipInfo
{
    public UnitType type;
    public int num = 1;
    public int defaultId;
}
