/// <summary>
/// 技能生效的战斗阶段
/// </summary>
public enum SpellFightPhasic
{
    NONE = 0,
    EVENT_SHIP_ENTER_FIGHT_SCENE = 1,   // 进入战斗场景
    EVENT_SHIP_FIGHTING = 2,            // 战斗中主动释放
}
