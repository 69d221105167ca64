/// <summary>
/// 背包中的一个延时道具
/// </summary>
public class DelayPropData : AbsPropDelay
{
    /// <summary>
    /// Marks this prop as DELAY_PROP; all other behaviour comes from AbsPropDelay.
    /// </summary>
    public override PropType GetPropType()
    {
        return PropType.DELAY_PROP;
    }
}
