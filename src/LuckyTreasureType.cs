/// <summary>
/// 夺宝类别
/// </summary>
public enum LuckyTreasureType : byte
{
    Warship = 1,
    Officer = 2,
    Item = 3,
    Resoure = 4,
}
