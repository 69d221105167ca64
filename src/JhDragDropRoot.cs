/*
 * On Awake, publishes its transform as the shared static drag-and-drop root.
 */
using UnityEngine;

public class JhDragDropRoot : MonoBehaviour {

	public static Transform root;

	void Awake()
	{
        root = transform;
    }
    
}
