/// <summary>
/// 作战中心的玩法
/// </summary>
public enum WarCenterType
{
    /// <summary>
    /// Values are implicit: Arena is 0 and each later member is one more, so reordering changes
    /// them.
    /// </summary>
    Arena,
    PeakArena,
    ClimbingTower,
    MilitaryRank,
    ShipFactory,
    ResourceGuanka_Building,
    ResourceGuanka_Captain,
    ResourceGuanka_Ship,
    ChampionGame,
    WorldBoss,
    CrossServerWar,
    AwakenChallenge,
    GodBless,
    EQUIPMENT,
}
