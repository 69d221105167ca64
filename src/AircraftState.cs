/// <summary>
/// 舰载机状态
/// </summary>
public enum AircraftState
{
    Takeoff,
    Flying,
    Fight,
    Leave,
}
