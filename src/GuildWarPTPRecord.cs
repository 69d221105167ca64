/// <summary>
/// Holds one fight between two teams and its win flag.
/// </summary>
public class GuildWarPTPRecord
{
    public GuildWarTeam myTeam;
    public GuildWarTeam enemyTeam;
    public byte isWin;
}
