/// <summary>
/// 机库甲板单元
/// </summary>
public class HangarDecorator : UnitDecorator {
	
	public HangarDecorator():base()
	{}
	/// <summary>
	/// Passes the given unit on to UnitDecorator's constructor.
	/// </summary>
	public HangarDecorator(IUnit unit):base(unit)
	{}
}
