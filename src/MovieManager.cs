using UnityEngine;

public class MovieManager : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
        Application.LoadLevelAsync(1);
    }

}
