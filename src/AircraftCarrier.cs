using UnityEngine;

/// <summary>
/// WarShip
/// </summary>
public class AircraftCarrier : WarShip
{
	public AircraftCarrier()
	{

	}
}
