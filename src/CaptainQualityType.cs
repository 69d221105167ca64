/// <summary>船长品质 (OfficerInfo.quality, D lowest)</summary>
public enum CaptainQualityType
{
    D = 1,
    C = 2,
    B = 3,
    A = 4,
    S = 5,
}
