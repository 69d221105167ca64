/// <summary>
/// 排行榜类型 (the byte of the rank list request)
/// </summary>
public enum RankType : byte
{
    FightPower = 1,
    GuanKaStar = 2,
    Arena = 3,
    MilitaryRank = 4,
    ClibingTower = 5,
    PeakArena = 6,
}
