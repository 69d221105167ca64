/// <summary>
/// Warship variant whose GetType reports WarshipType.DESTROYER.
/// </summary>
public class DestroyerWarship : AbsWarship
{
	public DestroyerWarship()
	{
	}

	public override WarshipType GetType()
	{
		return WarshipType.DESTROYER;
	}
}
