/// <summary>
/// 战神赛一场战斗记录
/// </summary>
public class ChampionGameRecord
{
    public int index;
    public byte isWin;
    public byte useItemType;
    public ChampionGameTeam myTeam;
    /// <summary>
    /// Null when the fight was a bye, as set by the record reply.
    /// </summary>
    public ChampionGameTeam enemyTeam;
}
