/// <summary>
/// 雷达单元
/// </summary>
public class RadarDecorator : UnitDecorator {
	
	public RadarDecorator():base()
	{}
	/// <summary>
	/// Wraps the given unit through the UnitDecorator base constructor.
	/// </summary>
	public RadarDecorator(IUnit unit):base(unit)
	{}
}
