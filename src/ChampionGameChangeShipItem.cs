/// <summary>
/// 战神赛调整舰队中的一艘船（同公会战）
/// </summary>
public class ChampionGameChangeShipItem : GuildWarChangeShipItem
{
}
