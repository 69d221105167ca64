/*
 * A UnitDecorator subclass that only forwards its constructors to the base class.
 */
using UnityEngine;
/// <summary>
/// 水线装甲带单元
/// </summary>
public class WaterlineArmorDecorator : UnitDecorator {
	
	public WaterlineArmorDecorator():base()
	{}
	public WaterlineArmorDecorator(IUnit unit):base(unit)
	{}
}
