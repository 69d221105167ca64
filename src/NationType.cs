/// <summary>
/// 国家
/// </summary>
public enum NationType : byte
{
    JAPAN = 1,
    USA = 2,
    UK = 3,
    GERMANY = 4,
    RUSS = 5,
}
