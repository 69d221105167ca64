/*
 * Only holds an array of sprite names set in the inspector.
 */
using UnityEngine;

public class spritename : MonoBehaviour {

    public string[] spritenames;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
