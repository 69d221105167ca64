/// <summary>
/// 蒸汽锅炉单元
/// </summary>
public class BoilerDecorator : UnitDecorator {
	
	/// <summary>
	/// Both constructors only pass through to the matching UnitDecorator constructor.
	/// </summary>
	public BoilerDecorator():base()
	{}
	public BoilerDecorator(IUnit unit):base(unit)
	{}
}
