/// <summary>
/// 指挥塔单元
/// </summary>
public class CommanderTowerDecorator : UnitDecorator {
	
	/// <summary>
	/// Both constructors only forward to UnitDecorator; this class adds no behaviour of its own.
	/// </summary>
	public CommanderTowerDecorator():base()
	{}
	public CommanderTowerDecorator(IUnit unit):base(unit)
	{}
}
