/// <summary>
/// 高射炮单元
/// </summary>
public class ArchibaldGunDecorator : UnitDecorator {
	
	/// <summary>
	/// Both constructors only forward to UnitDecorator, and the second one passes the given unit on
	/// to it.
	/// </summary>
	public ArchibaldGunDecorator():base()
	{}
	public ArchibaldGunDecorator(IUnit unit):base(unit)
	{}
}
