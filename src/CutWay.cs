/// <summary>
/// How a building's work was ended: by time, or forced (paid speed-up).
/// </summary>
public enum CutWay : byte
{
    Normal = 0,
    Force = 1,
}
