/*
 * Pulses this transform's scale for half a second after Start, or whenever isReset is set, then
 * holds the scale captured in Start.
 */
using UnityEngine;

public class LevelUpAni : MonoBehaviour {

	public bool isReset;
	float time;
	float totalTime = 0.5f;
	
	
	Vector3 initScal;
	Vector3 targetScal1;
	Vector3 targetScal2;
	
	
	void Start () 
	{
		initScal = transform.localScale;
		targetScal1 = initScal + new Vector3(1.5f,1.5f,1.5f);
		targetScal2 = initScal + new Vector3(1.2f,1.2f,1.2f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isReset == true)
		{
			isReset = false;
			time = 0f;
		}
		// Each frame within 0.5 s adds a fixed step to every axis: +0.05 up to 0.2 s, -0.14 until
		// 0.3 s, +0.04 until 0.4 s and -0.04 until 0.5 s. The total change therefore depends on
		// how many frames land in each window.
		if(time <= totalTime)
		{
			Vector3 currScal = transform.localScale;
			float scal = 0f;
			if(time <= 0.2f)
			{
				scal = 0.05f;
				currScal.x += scal ;
				currScal.y += scal ;
				currScal.z += scal ;
			}
			else if(time <= 0.3f)
			{
				scal = 0.14f;
				currScal.x -=  scal;
				currScal.y -=  scal;
				currScal.z -=  scal;
			}
			else if(time <= 0.4f)
			{
				scal = 0.04f;
				currScal.x += scal ;
				currScal.y += scal ;
				currScal.z += scal ;
			}
			else if(time <= 0.5f)
			{
				scal = 0.04f;
				currScal.x -=  scal;
				currScal.y -=  scal;
				currScal.z -=  scal;
			}
			transform.localScale = currScal;
			time += Time.deltaTime;
		}
		else
		{
			// Once the pulse ends, the captured scale is restored every frame.
			transform.localScale = initScal;
		}
	}
}
