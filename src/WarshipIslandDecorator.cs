/*
 * A UnitDecorator subclass that only forwards its constructors to the base class.
 */
using UnityEngine;
/// <summary>
/// 通信舰岛单位
/// </summary>
public class WarshipIslandDecorator : UnitDecorator {
	
	public WarshipIslandDecorator():base()
	{}
	public WarshipIslandDecorator(IUnit unit):base(unit)
	{}
}
