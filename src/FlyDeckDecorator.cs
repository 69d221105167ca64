/// <summary>
/// 飞行甲板单元
/// </summary>
public class FlyDeckDecorator : UnitDecorator {
	
	public FlyDeckDecorator():base()
	{}
	/// <summary>
	/// Wraps the given unit by passing it to the UnitDecorator constructor.
	/// </summary>
	public FlyDeckDecorator(IUnit unit):base(unit)
	{}
}
