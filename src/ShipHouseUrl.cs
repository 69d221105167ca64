using UnityEngine;

public class ShipHouseUrl : MonoBehaviour {
    public static string UnitTypeItem = "UnitTypeItem";
    public static string UnitItem = "UnitItem";
    public static string UnitSystemTypeItem = "UnitSystemTypeItem";
    public static string TimeLabelForShipHouseItem = "TimeLabelForShipHouseItem";
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
