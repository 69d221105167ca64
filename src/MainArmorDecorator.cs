/// <summary>
/// 主装甲单元
/// </summary>
public class MainArmorDecorator : UnitDecorator {
	
	/// <summary>
	/// Forwards to UnitDecorator; the class adds no behavior of its own.
	/// </summary>
	public MainArmorDecorator():base()
	{}
	public MainArmorDecorator(IUnit unit):base(unit)
	{}
}
