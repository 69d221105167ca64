/// <summary>
/// 蒸汽轮机单元
/// </summary>
public class SteamTurbineDecorator : UnitDecorator {
	
	public SteamTurbineDecorator():base()
	{}
	/// <summary>
	/// Wraps the given unit through the UnitDecorator base constructor.
	/// </summary>
	public SteamTurbineDecorator(IUnit unit):base(unit)
	{}
}
