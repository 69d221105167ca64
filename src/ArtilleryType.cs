/// <summary>
/// 火炮类型
/// </summary>
public enum ArtilleryType
{
    Main,
    Assist,
}
