/// <summary>
/// The help pages of the game's systems (TipManager.ShowHelpTip).
/// </summary>
public enum GameHelpType
{
    NONE = 0,
    CLIMBING,
    MILITARY_RANK,
    GuildBattle,
    CrossServerWar,
    CrossNationUnionWar,
    ChampionGame,
    WarshipReform,
    ART_BOOK,
}
