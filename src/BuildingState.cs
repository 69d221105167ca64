/// <summary>建筑状态 (byte on the wire)</summary>
public enum BuildingState
{
    CLOSED = 0,
    OPENED = 1,
    UPLEVELING = 2,
}
