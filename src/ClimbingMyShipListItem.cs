using UnityEngine;
using Data;

public class ClimbingMyShipListItem : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}
}
