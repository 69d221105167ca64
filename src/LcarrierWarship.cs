/// <summary>
/// Warship variant whose GetType reports WarshipType.LCARRIER.
/// </summary>
public class LcarrierWarship : AbsWarship
{
	public LcarrierWarship()
	{
	}

	public override WarshipType GetType()
	{
		return WarshipType.LCARRIER;
	}
}
