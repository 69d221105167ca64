/// <summary>
/// 射击方向仪单元
/// </summary>
public class ShootDirectInstrumentDecorator : UnitDecorator {
	
	public ShootDirectInstrumentDecorator():base()
	{}
	/// <summary>
	/// Wraps the given unit through the UnitDecorator base constructor.
	/// </summary>
	public ShootDirectInstrumentDecorator(IUnit unit):base(unit)
	{}
}
