/*
 * A UnitDecorator subclass that only forwards its constructors to the base class.
 */
using UnityEngine;

public class WarshipBoardPlaneDecorator : UnitDecorator {
	
	public WarshipBoardPlaneDecorator():base()
	{}
	public WarshipBoardPlaneDecorator(IUnit unit):base(unit)
	{}
}
