/// <summary>
/// Pairs a property id with an added value, parsed by OfficerInfo.AddSpecialProp.
/// </summary>
public class SpecialProperty
{
    public int propertyId;
    public int addPropertyValue;
}
