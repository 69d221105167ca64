using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pathway nodes
/// </summary>
public class MovePath : MonoBehaviour
{
	/// <summary>
	/// Path node，Positions generated based on command closely
	/// </summary>
	public List<Vector3> pathNode = new List<Vector3>();
	/// <summary>
	/// The current target node, which takes precedence over the nodes that are about to be reached
	/// </summary>
	public int nextNode;
	/// <summary>
	/// Radius of arrival judgment
	/// </summary>
	private int Radius = 60;
	private Vector3 originalAngle;
	private Vector3 targetAngle;
	private float curSpeed;
	private float offest;
	private float curoffect;
    // Start is called before the first frame update
    void Start()
    {
		//Record the initial direction of the model
		originalAngle = transform.forward;
    }

	/// <summary>
	/// Update the route, once every frame.Control ship movement
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	public bool UpdatePath(WarShip target)
	{
		if (pathNode == null || nextNode >= pathNode.Count)
		{
			target.isMoving = false;
			return false; ;
		}
		//Record current orientation
		originalAngle = target.transform.forward;
		originalAngle.y = 0;
		//Target orientation
		targetAngle = pathNode[nextNode] - target.transform.position;
		targetAngle.y = 0;
		//Hull rotation 120° per second
		target.transform.forward = Vector3.Slerp(originalAngle, targetAngle, Time.deltaTime * 120 / Vector3.Angle(originalAngle, targetAngle));

		//Calcu distance
		float dis = 0f;
		if (nextNode != 0)
		{
			dis = GetDis(pathNode[nextNode], target.transform.position);
		}
		else
		{
		}

		if (nextNode > 2)
		{
			curSpeed = GetPathSpeed();
		}
		else
		{
			curSpeed = GetMoveSpeed();
		}
        target.curMoveSpeed = this.curSpeed;
		//按当前前进方向运动
		target.transform.position += Time.deltaTime * target.transform.forward * curSpeed;
		if (dis < Radius)
		{
			nextNode++;
		}
		target.isMoving = true;
		UpdateMoveOffest(target);
		return true;
	}

	public void UpdateMoveOffest(WarShip target)
    {
		if (offest == 0)
		{
			offest = Random.Range(1f, 6f);
		}
		if (offest > 0)
		{
			target.transform.localPosition += Time.deltaTime * target.transform.up * 1.5f;
			curoffect += Time.deltaTime * 1.5f;
			if (curoffect >= offest)
			{
				offest = -offest;
				curoffect = 0;
			}
		}
		else if (offest < 0)
		{
			target.transform.localPosition -= Time.deltaTime * target.transform.up * 1.5f;
			curoffect -= Time.deltaTime * 1.5f;
			if (curoffect <= offest)
			{
				offest = 0;
				curoffect = 0;
			}
		}

	}
	/// <summary>
	/// Sets the camera movement
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	public bool SetCameraMove(Transform target)
    {
		if (pathNode == null || nextNode >= pathNode.Count)
		{
			CameraControl.Instance.SetCameraMoveEnd();
			return false;
		}
		//Record current orientation
		originalAngle = target.forward;
		originalAngle.y = 0;
		//Target orientation
		targetAngle = pathNode[nextNode] - target.position;
		targetAngle.y = 0;
        //Hull rotation 120° per second
        target.forward = Vector3.Slerp(originalAngle, targetAngle, Time.deltaTime * 120 / Vector3.Angle(originalAngle, targetAngle));

		//Calcu distance
		float dis = 0f;
		if (nextNode != 0)
		{
			dis = GetDis(pathNode[nextNode], target.position);
		}
		else
		{
		}

		if (nextNode > 2)
		{
			curSpeed = GetPathSpeed();
		}
		else
		{
			curSpeed = GetMoveSpeed();
		}
		//按当前前进方向运动
		target.position += Time.deltaTime * target.forward * curSpeed;
		if (dis < Radius)
		{
			nextNode++;
		}
		return true;
	}
	/// <summary>
	/// Average obtaining path speed
	/// </summary>
	/// <returns></returns>
	public float GetMoveSpeed()
    {
		float time = 10.0f;
		float pathlen = 0f;
		if (pathNode.Count > 3)
		{
			pathlen += GetDis(pathNode[0], pathNode[1]);
			pathlen += GetDis(pathNode[1], pathNode[2]);
			return pathlen / time;
		}
		return 80;
	}

	public float GetPathSpeed()
    {
		return 80;
	}

	private float GetDis(Vector3 pos1, Vector3 pos2)
	{
		Vector2 vec1 = new Vector2(pos1.x, pos1.z);
		Vector2 vec2 = new Vector2(pos2.x, pos2.z);
		return Vector2.Distance(vec1, vec2);
	}
}
