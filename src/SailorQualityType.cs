/// <summary>水手品质 (SailorInfo.quality, D lowest)</summary>
public enum SailorQualityType
{
    D = 1,
    C = 2,
    B = 3,
    A = 4,
    S = 5,
}
