/// <summary>
/// 战神赛排行类型
/// </summary>
public enum ChampionGameRankType
{
    Guild,
    Player,
}
