/// <summary>
/// 港口表 (Data/island) 的一行
/// </summary>
public class HarbourInfo
{
    public int id;
}
