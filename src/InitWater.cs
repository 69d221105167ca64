using UnityEngine;

public class InitWater : MonoBehaviour
{
    public GameObject Water;
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
