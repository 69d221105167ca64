using UnityEngine;

/// <summary>
/// Ship AI holding the main route
/// </summary>
public class ShipAI : MonoBehaviour
{
	/// <summary>
	/// Main route
	/// </summary>
	public MovePath mainPath;

	// Start is called before the first frame update
	void Start()
	{
        //Create the assistant path node as a child of the ship
		GameObject go = new GameObject("AssistantPath_" + name);
		go.transform.parent = transform;
	}
}
