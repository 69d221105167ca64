/// <summary>
/// 副炮单元
/// </summary>
public class AssistGunDecorator : UnitDecorator {
	
	public AssistGunDecorator():base()
	{}
	/// <summary>
	/// Wraps an existing unit by handing it to the UnitDecorator base.
	/// </summary>
	public AssistGunDecorator(IUnit unit):base(unit)
	{}
}
