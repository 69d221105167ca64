/// <summary>
/// 军团副本敌舰
/// </summary>
public class GuildGuankaShip
{
    public int pos;
    public AbsWarship ship;
    //战斗前血量
    public int hp;
    //战斗后剩余血量
    public int RestHp;

    public int GetDamageHp()
    {
        // Damage is hp minus RestHp, never below 0. For example, hp 100 with RestHp 120 gives 0.
        return hp - RestHp > 0 ? hp - RestHp : 0;
    }
}
