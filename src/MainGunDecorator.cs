/// <summary>
/// 主炮单元
/// </summary>
public class MainGunDecorator : UnitDecorator {
	
	/// <summary>
	/// Forwards to UnitDecorator; the class adds no behavior of its own.
	/// </summary>
	public MainGunDecorator():base()
	{}
	public MainGunDecorator(IUnit unit):base(unit)
	{}
}
