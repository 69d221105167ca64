/// <summary>
/// pvpPlus阵营属性
/// </summary>
public class PvpPlusFightProperty
{
    public FightCamp plusFightCamp;
    public FightProperty fightProperty = new FightProperty();

    /// <summary>
    /// Resets to the Self camp with a fresh FightProperty, replacing the earlier instance rather
    /// than modifying it.
    /// </summary>
    public void Clear()
    {
        plusFightCamp = FightCamp.Self;
        fightProperty = new FightProperty();
    }
}
