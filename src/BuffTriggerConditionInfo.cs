/// <summary>
/// BUFF 触发条件表（Data/buffTriggerCondition）一行
/// </summary>
public class BuffTriggerConditionInfo
{
    public int Kind;            //条件种类（ConditionFactory）
    public int param;           //条件参数
    public string description;
}
