/// <summary>
/// BUFF 的一项效果：效果类型（BUFFTYPE / FightPropertyType）、固定值、万分比
/// </summary>
public class BuffEffectInfo
{
    public int effectPropertyId;
    public int effectPropertyValue;
    public int effectPropertyPercent;
}
