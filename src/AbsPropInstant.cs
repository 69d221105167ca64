/// <summary>
/// Base for backpack items, with an overridable BeUse that does nothing by default; BLUE_MAP only
/// reports its prop type.
/// </summary>
public abstract class AbsPropInstant:BackpackData
{
    protected AbsPropInstant()
    {        
    }

    public virtual void BeUse()
    {        
    }
}

public class BLUE_MAP : AbsPropInstant
{
    public override PropType GetPropType()
    {
        return PropType.BLUE_MAP;
    }
}   
