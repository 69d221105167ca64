/// <summary>
/// Pairs a stat key with its value for lists from GetAvailableProperty.
/// </summary>
public class FightPropertyTypeValue
{
	public FightPropertyType type;

	public float tValue;
}
