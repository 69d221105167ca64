/// <summary>
/// 鱼雷发射器单元
/// </summary>
public class TorpedoLauncherDecorator : UnitDecorator {
	
	public TorpedoLauncherDecorator():base()
	{}
	/// <summary>
	/// Hands the unit to the UnitDecorator base; adds nothing else.
	/// </summary>
	public TorpedoLauncherDecorator(IUnit unit):base(unit)
	{}
}
