/// <summary>
/// 舰队中的一个位置
/// </summary>
public class ShipTeamPos
{
    public byte pos;
    public AbsWarship ship;
    public bool isMainShip;     //旗舰位
}
