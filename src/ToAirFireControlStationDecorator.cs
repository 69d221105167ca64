/// <summary>
/// 对空火力控制站单元
/// </summary>
public class ToAirFireControlStationDecorator : UnitDecorator {
	
	public ToAirFireControlStationDecorator():base()
	{}
	/// <summary>
	/// Hands the unit to the UnitDecorator base; this class adds no behaviour of its own.
	/// </summary>
	public ToAirFireControlStationDecorator(IUnit unit):base(unit)
	{}
}
