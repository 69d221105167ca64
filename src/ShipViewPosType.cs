/// <summary>
/// 船只展示位置
/// </summary>
public enum ShipViewPosType
{
    OCEAN,
    SHIPHOUSE,
}
