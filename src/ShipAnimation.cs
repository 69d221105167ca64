using UnityEngine;

/// <summary>
/// Ship up and down animation
/// </summary>
public class ShipAnimation : MonoBehaviour
{
	private float offest;
	private float curoffect;
	/// <summary>
	/// Up and down distance range
	/// </summary>
	public int minRange = 1;
	public int maxRange = 5;
	/// <summary>
	/// Time up and down
	/// </summary>
	public float time = 2;
	void Update()
	{
		//Up and down movement
		//skip along one axis，Control is much easier
		//if offest==0 Randomly generate size
		//else 向上向下移动
		if (offest == 0)
		{
			offest = Random.Range(minRange, maxRange);
		}
		//Up and down movement
		//skip along one axis，Control is much easier
		//if offest==0 Randomly generate size
		//else 向上向下移动
		if (offest > 0)
		{
			transform.localPosition += Time.deltaTime * transform.up * time;
			curoffect += Time.deltaTime * time;
			if (curoffect >= offest)
			{
				offest = -offest;
				curoffect = 0;
			}
		}
		else if (offest < 0)
		{
			transform.localPosition -= Time.deltaTime * transform.up * time;
			curoffect -= Time.deltaTime * time;
			if (curoffect <= offest)
			{
				offest = 0;
				curoffect = 0;
			}
		}
	}
}
