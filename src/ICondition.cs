/// <summary>
/// BUFF 生效条件
/// </summary>
public interface ICondition
{
    bool IsMeet(AbsWarship fromShip, AbsWarship targetShip, BuffTriggerConditionInfo info);
}
