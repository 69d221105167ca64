/// <summary>
/// Warship variant whose GetType reports WarshipType.BATTLAIR.
/// </summary>
public class BattleWarship : AbsWarship
{
	public BattleWarship()
	{
	}

	public override WarshipType GetType()
	{
		return WarshipType.BATTLAIR;
	}
}
