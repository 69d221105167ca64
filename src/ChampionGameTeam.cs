/// <summary>
/// 战神赛队伍
/// </summary>
public class ChampionGameTeam : GuildWarTeam
{
}
