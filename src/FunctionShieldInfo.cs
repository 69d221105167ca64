/// <summary>
/// 功解锁数据
/// </summary>
public class FunctionShieldInfo
{
    /// <summary>
    /// Used as the key of functionShieldDic, so an id may appear only once per reply.
    /// </summary>
    public FunctionShieldType id;
    public FunctionShieldState state;
}
