/// <summary>勋章品质 (MedalInfo.quality)</summary>
public enum MedalType
{
    B = 2,
    A = 3,
    S = 4,
}
