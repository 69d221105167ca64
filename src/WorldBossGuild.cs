/// <summary>
/// Plain data for one guild's entry in the world boss ranking.
/// </summary>
public class WorldBossGuild
{
	public int damage;

	public string name;

	public int contribuition;

	public int rank;

	public int id;

	public byte lv;

	public int guildOldDamage;
}
