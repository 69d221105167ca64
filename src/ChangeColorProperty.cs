/*
 * Every frame, writes the inspector colour into a named shader property on this renderer's own
 * copy of its material.
 */
using UnityEngine;

public class ChangeColorProperty : MonoBehaviour {

	public string PropertyName;
	public Color value;
 	void Start () { 
        Material cpmaterial = GetComponent<Renderer>().material;
        GetComponent<Renderer>().sharedMaterial = cpmaterial;
    }
 
   void Update ()
    {
        GetComponent<Renderer>().sharedMaterial.SetColor(PropertyName, value);
    }
}
