/// <summary>
/// Warship variant whose GetType reports WarshipType.LCRUISER.
/// </summary>
public class LcruiserWarship : AbsWarship
{
	public LcruiserWarship()
	{
	}

	public override WarshipType GetType()
	{
		return WarshipType.LCRUISER;
	}
}
