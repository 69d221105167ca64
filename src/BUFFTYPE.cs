/// <summary>
/// BUFF 效果类型（效果表 effectPropertyId）：1~15 同 FightPropertyType（1 为血量增减），以下为特殊效果
/// </summary>
public static class BUFFTYPE
{
    public const int JiaGong = 2;               // 加攻
    public const int JianShang = 12;            // 减伤（万分比）
    public const int OneAttack = 16;            // 技能单发伤害（攻击力万分比 + 固定值）
    public const int XuanYun = 17;              // 眩晕：不能开炮
    public const int BigBullet = 18;            // 大口径炮弹
    public const int UnitAmplifyDamage = 19;    // 部件增伤（万分比）
    public const int UnitResistDamage = 20;     // 部件减伤（万分比）
}
