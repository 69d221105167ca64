/// <summary>
/// 战斗模式（发送给服务器时转 int）
/// </summary>
public enum BattleMode
{
    /// <summary>
    /// No member has an explicit value, so GUANKA is 0 and each later member is one more. Inserting
    /// or reordering members changes the int sent to the server.
    /// </summary>
    GUANKA,
    FightDemo,
    ArenaFight,
    PeakArena,
    ClimbingTower,
    MilitaryRank,
    PormeteMilitaryRank,
    ShipFactory,
    WorldBoss,
    ChampionGame,
    ResourceGuanka,
    GuildGuanka,
    GuildWar,
    CrossServerWar,
    CrossNationUnionWar_Attack,
    CrossNationUnionWar_Capture,
    CrossNationUnionWar_Plunder,
    AwakenChallenge,
}
