/*
 * Component whose Start and FixUpdate methods are empty, so it does nothing.
 */
using UnityEngine;

public class ShipFlotageAni : MonoBehaviour {

	void Start () 
	{
		
	}

	void FixUpdate()
	{
		
	}
}
