/*
 * Keeps saveable cannon layouts, one per ship name. A WarShip is turned into a ShipXML through the
 * implicit conversion, which records each cannon together with its slot index.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class ShipCannnonInfo 
{
    public List<ShipXML> allShips = new List<ShipXML>();
	
	/// <summary>
	/// Returns the index of the first case-sensitive name match, or -1.
	/// </summary>
	public int CheckExists(string name)
	{
		if(allShips != null)
		{
		    for(int i=0; i< allShips.Count; i++)
		    {
				if(allShips[i].name.Equals(name))
					return i;
		    }
		}
		return -1;
	}
	
	/// <summary>
	/// The implicit conversion builds the ShipXML here, and a replaced entry moves to the end of
	/// the list.
	/// </summary>
	public void AddInfo(WarShip ship)
	{
		int idx = CheckExists(ship.name);
		if(idx >= 0)
		{
			allShips.RemoveAt(idx);
		}
		allShips.Add(ship);
		
	}
	
	public ShipXML GetShipInfo(string name)
	{
		if(allShips != null)
		{
		    for(int i=0; i < allShips.Count; i++)
		    {
				if(allShips[i].name.Equals(name))
					return allShips[i];
		    }
		}
		return null;
	}
}

[SerializeField]
public class ShipXML
{
	public string name;
	public List<CannonXML> cannons;
	
	public ShipXML()
	{
		this.name = string.Empty;
		this.cannons = new List<CannonXML>();
	}
	
	public ShipXML(WarShip ship)
	{
		this.name = ship.name;
		this.cannons = new List<CannonXML>();
		for(int i = 0 ; i < ship.cannons.Length; i++)
		{
			// The conversion also sets each cannon's belongTo to this ship.
			ship.cannons[i].belongTo = ship;
			this.cannons.Add(new CannonXML(ship.cannons[i], i));
		}
	}
	
	public static implicit operator ShipXML(WarShip ship)
	{
		return new ShipXML(ship);
	}
}
