/// <summary>
/// 甲板单元
/// </summary>
public class DeckDecorator : UnitDecorator {
	
	/// <summary>
	/// Both constructors only forward to UnitDecorator and add no deck-specific behaviour.
	/// </summary>
	public DeckDecorator():base()
	{}
	public DeckDecorator(IUnit unit):base(unit)
	{}
}
