/// <summary>
/// 测距仪单元
/// </summary>
public class RangefinderDecorator : UnitDecorator {
	
	public RangefinderDecorator():base()
	{}
	/// <summary>
	/// Wraps the given unit through the UnitDecorator base constructor.
	/// </summary>
	public RangefinderDecorator(IUnit unit):base(unit)
	{}
}
