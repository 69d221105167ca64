/// <summary>
/// 防雷舱单元
/// </summary>
public class CofferdamDecorator : UnitDecorator {
	
	/// <summary>
	/// Both constructors only forward to UnitDecorator; this class adds no behaviour of its own.
	/// </summary>
	public CofferdamDecorator():base()
	{}
	public CofferdamDecorator(IUnit unit):base(unit)
	{}
}
