/// <summary>
/// 战神血清（回复血量百分比）
/// </summary>
public enum ChampionGameItemType : byte
{
    HP100 = 1,
    HP50 = 2,
    HP20 = 3,
}
