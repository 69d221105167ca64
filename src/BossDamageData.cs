/// <summary>
/// 世界BOSS伤害播报
/// </summary>
public class BossDamageData
{
    public string name;
    public int damage;
}
