/// <summary>
/// Messages from the game's management side, parsed by ChatAction (2151-2199).
/// </summary>
public enum ManagerOpCode : ushort
{
    ApplyRoll = 2151,
    NotifyRoll = 2152,
    BackGetAllianceWarBattleReport = 2154,
    Back_WinLordPlayerInfo = 2156,
}
