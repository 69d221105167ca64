/*
 * Only holds a list of textures assigned in the inspector. Its Start and Update do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISpriteToTextrue : MonoBehaviour {

    public List<Texture> textureList;

	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {

	}
}
