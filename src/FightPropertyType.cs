/// <summary>
/// 战斗属性类型（表中 propertyId / 效果 id 按 byte 转换）
/// </summary>
public enum FightPropertyType : byte
{
    hp = 1,
    atk = 2,
    hit = 3,
    crit = 4,
    atkSpeed = 5,
    dodge = 6,
    resistCrit = 7,
    healthVolume = 8,
    range = 9,
    speed = 10,
    reduction = 11,
    reductionPercent = 12,
    deepened = 13,
    deepenedPercent = 14,
    critHurt = 15,
}
