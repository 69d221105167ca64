/// <summary>
/// 战神血清
/// </summary>
public class ChampionGameRecoveryHP
{
    public ChampionGameItemType type;
    /// <summary>
    /// Its restAmount is overwritten by each champion-game info reply.
    /// </summary>
    public Currency currency;
    public int hp;
    public int count;
}
