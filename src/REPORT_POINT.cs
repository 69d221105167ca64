/// <summary>
/// System points of the opening demo (AccountControl.ApplySendSystemPoint).
/// </summary>
public enum REPORT_POINT
{
    DEMO_BATTLE_START = 110,
}
