/// <summary>船长类型 (OfficerInfo.captainTypeId)</summary>
public enum OfficerType
{
    NORMAL = 1,
}
