/*
 * Looks up the player's ship-house handler again on each access, through a cast property.
 */
using UnityEngine;

public class ShipRepair : MonoBehaviour {
    ShipHouseController shiphouseController
    {
        get
        {
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        }
    }
	public void Refresh () {
	}

}
