/// <summary>
/// 雷达干扰仪单元
/// </summary>
public class RadarInterferenceDecorator : UnitDecorator {
	
	public RadarInterferenceDecorator():base()
	{}
	/// <summary>
	/// Wraps the given unit through the UnitDecorator base constructor.
	/// </summary>
	public RadarInterferenceDecorator(IUnit unit):base(unit)
	{}
}
