/// <summary>
/// 技能/战舰的寻址类型（表中 targetRange）
/// </summary>
public enum TargetFilterType
{
    EnemyOne = 1,                       // 当前攻击目标
    EnemyAll = 2,                       // 全部敌船
    EnemyHorizontal = 3,                // 攻击目标与同排敌船
    EnemyVertical = 4,                  // 攻击目标与同列敌船
    EnemyHpLeast = 5,                   // 血量最少的敌船
    EnemyHpMost = 6,                    // 血量最多的敌船
    Myself = 7,                         // 自己
    SelfAll = 8,                        // 全部己方船
    EnemyRandom = 9,                    // 随机一艘敌船
    EnemyOnePlusOneRandom = 10,         // 以下为目标 + null + 随机一艘
    EnemyHorizontalPlusOneRandom = 11,
    EnemyVerticalPlusOneRandom = 12,
    EnemyHpLeastPlusOneRandom = 13,
    EnemyHpMostPlusOneRandom = 14,
}
