/*
 * Runs an island camera rig. Each frame it does nothing unless the current panel is a PlayerPanel.
 * It then reads touch or mouse input by platform and pans a goal point, TargetVector3, which
 * SmoothMove eases the rig toward on x and z. JudgePos keeps that goal inside a fixed rectangle.
 * Two-finger pinches change the main camera's pitch and height, clamped by GetAngle and GetHeight;
 * in Rotate mode they orbit the rig around Transform_Target or change the field of view instead.
 * Coroutines take over the rig for scripted moves, such as facing a target, returning to
 * ResetPosObj or sliding over a building. They clear MoveToTarget while they run so SmoothMove
 * does not pull against them, and set it again when they finish.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 摄像机控制
/// </summary>
public class BuildingCamera : MonoBehaviour
{
	//摄像机模式
	public enum CameraMode
	{
		Normal = 1,//普通模式
		Rotate = 2,//巡航模式
	}

    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static BuildingCamera instance;
    GameObject MainCamera;

    /// <summary>
    /// Gates single-finger and mouse panning. StartLookTarget and ShakeCamera clear it; CameraReset
    /// and the end of Shake set it again.
    /// </summary>
    public bool CanMove = true;
    public bool CanClick = true;

    /// <summary>
    /// Static and loaded from PlayerPrefs in Start. When false, a two-finger gesture returns from
    /// Update before any pinch or orbit handling.
    /// </summary>
    public static bool CanRotate = true;

    GameObject uiCamera;
    GameObject Target;
    public float SmoothTime = 0.05f;
    /// <summary>
    /// Running velocity for Mathf.SmoothDamp. The x field holds the x velocity and the y field
    /// holds the z velocity.
    /// </summary>
    Vector3 Velocity;
    /// <summary>
    /// Pan goal in world space. Only its x and z are followed by SmoothMove, so its y has no
    /// effect.
    /// </summary>
    public Vector3 TargetVector3;

	CameraMode mode = CameraMode.Normal;		//摄像机模式

	/// <summary>
	/// While false, Update skips SmoothMove, leaving a coroutine free to move the rig.
	/// </summary>
	public bool MoveToTarget = true;

	public GameObject ResetPosObj;

	public Transform Transform_Target;

    public GameObject shakeObject;

    void Start()
    {
        instance = this;
        // A missing key defaults to 1, so rotation is on unless the key was saved as another
        // value.
        CanRotate = PlayerPrefs.GetInt("IslandRotate", 1) == 1;
    }

    public void Init()
    {
        // CameraReset must come first, so that TargetVector3 captures the reset pose; otherwise
        // SmoothMove would drag the rig toward an older goal.
        CameraReset();
        TargetVector3 = transform.position;
        MainCamera = Camera.main.gameObject;
    }

    private float RotateX;
    private float RotateY;

    /// <summary>
    /// Finger spacing at the previous step. It is reset whenever either touch begins, so the first
    /// move frame measures change from the gesture's start.
    /// </summary>
    private float orgDis;
    private float curDis;
    private Vector2 Begin_tou1_Vec2;
    private Vector2 Begin_tou2_Vec2;
    private float dis1;
    private float dis2;
    private Vector2 Last_vec1;
    private Vector2 Last_vec2;

    void Update()
    {

		BasePanel currentPanel = PanelManager.GetInstance ().GetCurrentPanel ();

		if(currentPanel != null && currentPanel is PlayerPanel)
		{
			// Easing runs before input, so a pan written this frame is followed from the next
			// frame on.
			if (mode == CameraMode.Normal && MoveToTarget)
			SmoothMove ();

			switch (Application.platform)
			{
			case RuntimePlatform.Android:
			if (Input.touchCount == 1)
			{
				// Panning needs CanMove and an IslandPanel whose buildItem exists but is inactive
				// in the hierarchy.
				if (Input.GetTouch(0).phase == TouchPhase.Moved && CanMove && IslandPanel.GetInstance() != null&& IslandPanel.GetInstance().buildItem != null &&! IslandPanel.GetInstance().buildItem.gameObject.activeInHierarchy)
				{
					if (mode == CameraMode.Normal) {
						// Subtracting makes the scene follow the finger. For example, with
						// deltaPosition.x of 10 and deltaTime of 0.02, the offset is 10*30*0.02 =
						// 6 units along the rig's right. JudgePos may shrink it so the new goal
						// stays in range.
						TargetVector3 -= JudgePos (transform.right * (Input.GetTouch (0).deltaPosition.x * 30 * Time.deltaTime));
						TargetVector3 -= JudgePos (transform.forward * (Input.GetTouch (0).deltaPosition.y * 30 * Time.deltaTime));
					} else {
						// Rotate mode pans the orbit centre instead of the goal, and MaxPos keeps
						// it in its own box.
						Vector3 tempPos = Transform_Target.position;
						tempPos -= transform.right * (Input.GetTouch (0).deltaPosition.x * 30 * Time.deltaTime);
						tempPos -= transform.forward * (Input.GetTouch (0).deltaPosition.y * 30 * Time.deltaTime);
						tempPos = MaxPos (tempPos);
						Transform_Target.position = tempPos;
					}
				}
			}
			else if (Input.touchCount == 2)
			{
				if (!CanRotate) return;

				if (mode == CameraMode.Normal) {
					// Either finger landing restarts the baseline, so a second finger does not
					// cause a jump.
					if (Input.GetTouch (0).phase == TouchPhase.Began || Input.GetTouch (1).phase == TouchPhase.Began) {
						orgDis = Vector3.Distance ((Vector3)Input.GetTouch (0).position, (Vector3)Input.GetTouch (1).position);
					}

					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						if (Input.GetTouch (1).phase == TouchPhase.Moved) {
							curDis = Vector3.Distance ((Vector3)Input.GetTouch (0).position, (Vector3)Input.GetTouch (1).position);
							// Positive when the fingers close. For example, 300 px to 240 px gives
							// 60, so pitch rises by 0.6 degrees and height by 1.0, then GetAngle
							// and GetHeight clamp the result.
							float distance = orgDis - curDis;
							Camera.main.transform.localEulerAngles = GetAngle (new Vector3 (Camera.main.transform.localEulerAngles.x + (distance / 100), 
								Camera.main.transform.localEulerAngles.y, Camera.main.transform.localEulerAngles.z));
							Camera.main.transform.localPosition = GetHeight (new Vector3 (Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y + (distance / 60), 
								Camera.main.transform.localPosition.z));
							// Keeping the last spacing makes each frame apply only its own change,
							// not the total since the gesture began.
							orgDis = curDis;
						}
					}
				} else {
					if (Input.GetTouch (0).phase == TouchPhase.Began || Input.GetTouch (1).phase == TouchPhase.Began) {
						orgDis = Vector3.Distance ((Vector3)Input.GetTouch (0).position, (Vector3)Input.GetTouch (1).position);
					}

					// One finger held still while the other drags vertically orbits around
					// Transform_Target's vertical axis by deltaPosition.y/3 degrees.
					if (Input.GetTouch (0).phase == TouchPhase.Stationary) {
						if (Input.GetTouch (1).phase == TouchPhase.Moved) {
							transform.RotateAround (Transform_Target.position, Vector3.up, Input.GetTouch (1).deltaPosition.y / 3);
						}
					}
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						if (Input.GetTouch (1).phase == TouchPhase.Stationary) {
							transform.RotateAround (Transform_Target.position, Vector3.up, Input.GetTouch (0).deltaPosition.y / 3);
						}
					}

					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						if (Input.GetTouch (1).phase == TouchPhase.Moved) {
							curDis = Vector3.Distance ((Vector3)Input.GetTouch (0).position, (Vector3)Input.GetTouch (1).position);
							float distance = orgDis - curDis;
							// getField drops the whole step if it would push the field of view
							// outside 15 to 45.
							Camera.main.fieldOfView += getField (distance / 10);
							orgDis = curDis;
						}
					}
				}
			}
			break;
            // On iPhone the pan factor is 10 instead of 30, and the pinch divisors are 80 and 40.
            // A Rotate-mode pan moves the rig directly without any clamp, and the two-finger
            // Rotate branch does nothing.
            case RuntimePlatform.IPhonePlayer:
					if (Input.touchCount == 1) {
						if (Input.GetTouch (0).phase == TouchPhase.Moved && CanMove && IslandPanel.GetInstance () != null&& IslandPanel.GetInstance().buildItem != null &&! IslandPanel.GetInstance().buildItem.gameObject.activeInHierarchy) {
							if (mode == CameraMode.Normal) {
								TargetVector3 -= JudgePos (transform.right * (Input.GetTouch (0).deltaPosition.x * 10 * Time.deltaTime));
								TargetVector3 -= JudgePos (transform.forward * (Input.GetTouch (0).deltaPosition.y * 10 * Time.deltaTime));
							} else {
								transform.position -= transform.right * (Input.GetTouch (0).deltaPosition.x * 10 * Time.deltaTime);
								transform.position -= transform.forward * (Input.GetTouch (0).deltaPosition.y * 10 * Time.deltaTime);
							}
						}
					} else if (Input.touchCount == 2) {
						if (!CanRotate) {
							return;
						}

						if (mode == CameraMode.Normal) {
							if (Input.GetTouch (0).phase == TouchPhase.Began || Input.GetTouch (1).phase == TouchPhase.Began) {
								orgDis = Vector3.Distance ((Vector3)Input.GetTouch (0).position, (Vector3)Input.GetTouch (1).position);
							}

							if (Input.GetTouch (0).phase == TouchPhase.Moved) {
								if (Input.GetTouch (1).phase == TouchPhase.Moved) {
									curDis = Vector3.Distance ((Vector3)Input.GetTouch (0).position, (Vector3)Input.GetTouch (1).position);
									float distance = orgDis - curDis;
									Camera.main.transform.localEulerAngles = GetAngle (new Vector3 (Camera.main.transform.localEulerAngles.x + (distance / 80),
										Camera.main.transform.localEulerAngles.y, Camera.main.transform.localEulerAngles.z));
									Camera.main.transform.localPosition = GetHeight (new Vector3 (Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y + (distance / 40),
										Camera.main.transform.localPosition.z));
									orgDis = curDis;
								}
							}
						} else {
						}
					}
                break;
            case RuntimePlatform.WP8Player:
                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved && CanMove && IslandPanel.GetInstance() != null && IslandPanel.GetInstance().buildItem != null && !IslandPanel.GetInstance().buildItem.gameObject.activeInHierarchy)
                    {
                        // Pan factor is 70, or 20 when the OS string contains the Windows Phone 10
                        // marker.
                        int t=70;
                        if (SystemInfo.operatingSystem.Contains("Windows Phone 10"))
                        {
                            t = 20;
                        }
                        if (mode == CameraMode.Normal)
                        {
                            TargetVector3 -= JudgePos(transform.right * (Input.GetTouch(0).deltaPosition.x * t * Time.deltaTime));
                            TargetVector3 -= JudgePos(transform.forward * (Input.GetTouch(0).deltaPosition.y * t * Time.deltaTime));
                        }
                        else
                        {
                            transform.position -= transform.right * (Input.GetTouch(0).deltaPosition.x * t * Time.deltaTime);
                            transform.position -= transform.forward * (Input.GetTouch(0).deltaPosition.y * t * Time.deltaTime);
                        }
                    }
                }
                else if (Input.touchCount == 2)
                {
                    if (!CanRotate){
                        return;
                    }

					// This two-finger path does not check mode, so it always adjusts pitch and
					// height.
					if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
					{
						orgDis = Vector3.Distance((Vector3)Input.GetTouch(0).position, (Vector3)Input.GetTouch(1).position);
					}

					if (Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						if (Input.GetTouch(1).phase == TouchPhase.Moved)
						{
							curDis = Vector3.Distance((Vector3)Input.GetTouch(0).position, (Vector3)Input.GetTouch(1).position);
							float distance = orgDis - curDis;
							Camera.main.transform.localEulerAngles = GetAngle(new Vector3(Camera.main.transform.localEulerAngles.x + (distance / 80), 
								Camera.main.transform.localEulerAngles.y, Camera.main.transform.localEulerAngles.z));
							Camera.main.transform.localPosition = GetHeight(new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y + (distance / 40),
								Camera.main.transform.localPosition.z));
							orgDis = curDis;
						}
					}
                 
                }
                break;
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
				// On desktop, holding the left button pans by the mouse axis times 300 times
				// deltaTime.
				if (Input.GetMouseButton (0) && CanMove && IslandPanel.GetInstance()!= null&& IslandPanel.GetInstance().buildItem != null && !IslandPanel.GetInstance().buildItem.gameObject.activeInHierarchy)
				{
					if (mode == CameraMode.Normal) {
						TargetVector3 -= JudgePos (transform.right * (Input.GetAxis ("Mouse X") * 300) * Time.deltaTime);
						TargetVector3 -= JudgePos (transform.forward * (Input.GetAxis ("Mouse Y") * 300) * Time.deltaTime);
					} else {
						Vector3 tempPos = Transform_Target.position;
						tempPos -= transform.right * (Input.GetAxis ("Mouse X") * 300) * Time.deltaTime;
						tempPos -= transform.forward * (Input.GetAxis ("Mouse Y") * 300) * Time.deltaTime;
						tempPos = MaxPos (tempPos);
						Transform_Target.position = tempPos;
					}
				}
                break;
            default:
                break;
			}
		}
    }

    /// <summary>
    /// Returns num unchanged only if fieldOfView+num stays within 15 to 45; otherwise it returns 0.
    /// For example, at 44 with num 2 the sum is 46, which is over 45, so nothing changes.
    /// </summary>
    private float getField(float num)
    {
        float temp = Camera.main.fieldOfView + num;

        if (temp < 15)
        {
            return 0;
        }
        if (Camera.main.fieldOfView + num > 45)
        {
            return 0;
        }
        return num;
    }

    private float distance_z = 100;

    bool CanLookAt = true;

    /// <summary>
    /// Clamps pitch (x) into 15 to 40 degrees; y and z pass through.
    /// </summary>
    public Vector3 GetAngle(Vector3 nowAngle)
    {
        if (nowAngle.x > 40)
        {
            return new Vector3(40, nowAngle.y, nowAngle.z);
        }
        else if (nowAngle.x < 15)
        {
            return new Vector3(15, nowAngle.y, nowAngle.z);
        }
        return nowAngle;
    }

    /// <summary>
    /// Clamps the local height (y) into -20 to 50; x and z pass through.
    /// </summary>
    public Vector3 GetHeight(Vector3 height)
    {
        if (height.y < -20)
        {
            return new Vector3(height.x, -20, height.z);
        }
        else if (height.y > 50)
        {
            return new Vector3(height.x, 50, height.z);
        }
        return height;
    }


    public int LerpX = -36;
    public int LerpZ = -174;
    public int Height = 274;

    /// <summary>
    /// vec is the offset the caller subtracts, so TargetVector3-vec is the new goal, held to x
    /// -200..150 and z -410..0. An out-of-range axis is rebuilt so the result lands on the edge,
    /// and the other axis of the offset is zeroed. For example, goal x -195 with vec.x 10 would
    /// give -205, so vec.x becomes 5 and the goal ends at -200. Later checks see the rewritten vec.
    /// </summary>
    public Vector3 JudgePos(Vector3 vec)
    {
        if (TargetVector3.x - vec.x < -200)
        {
            vec =new Vector3( 200+TargetVector3.x , vec.y, 0);
        }

        if (TargetVector3.x - vec.x > 150)
        {
            vec = new Vector3(-150+TargetVector3.x, vec.y, 0);
        }

        if (TargetVector3.z - vec.z < -410)
        {
            vec = new Vector3(0, vec.y, 410+TargetVector3.z);
        }

        if (TargetVector3.z - vec.z >0)
        {
            vec = new Vector3(0, vec.y , TargetVector3.z);
        }

        return vec;
    }

    /// <summary>
    /// Clamps a position into x -140..210 and z -30..380, which is JudgePos's box shifted by 60 and
    /// 380. Each axis is clamped on its own and y is kept.
    /// </summary>
    public Vector3 MaxPos(Vector3 m_pos)
    {
        float m_offect_x = 60;
        float m_offect_z = 380 ;
        float maxX = 150+ m_offect_x;
        float minX  = -200+ m_offect_x;
        float maxZ = 0+m_offect_z;
        float minZ = -410+m_offect_z;
        if (m_pos.x > maxX || m_pos.x < minX) {
            m_pos = new Vector3 (Mathf.Clamp (m_pos.x, minX, maxX), m_pos.y, m_pos.z);
        }
        if (m_pos.z < minZ || m_pos.z > maxZ) {
            m_pos = new Vector3 (m_pos.x, m_pos.y, Mathf.Clamp (m_pos.z, minZ, maxZ));
        }
        return m_pos;
    }

    /// <summary>
    /// Returns 25 below 25 and 35 above 35. Any value in between, such as 28, returns 30, not num.
    /// </summary>
    public int MaxField(float num)
    {
        if (num < 25)
        {
            return 25;
        }
        if (num > 35)
        {
            return 35;
        }

        return 30;
    }

    GameObject target;
    /// <summary>
    /// Height is left alone, so only panning is smoothed.
    /// </summary>
    void SmoothMove()
    {
        transform.position = new Vector3(Mathf.SmoothDamp(transform.position.x, TargetVector3.x, ref Velocity.x, SmoothTime),
            transform.position.y,
            Mathf.SmoothDamp(transform.position.z, TargetVector3.z, ref Velocity.y, SmoothTime));
    }

    public void CameraReset()
    {
        // Hands control back from ShipCamera by stopping its RestNewTarget coroutine and disabling
        // it, then enabling this component.
        ShipCamera.instance.StopCoroutine("RestNewTarget");
        ShipCamera.instance.enabled = false;
        this.enabled = true;
        // Stops any running LookTarget before the pose is overwritten.
        ReSetPos();
		transform.localPosition = new Vector3(-60, 145, -380);
        transform.localEulerAngles = new Vector3(0, 0f, 0);
        Camera.main.transform.localPosition = Vector3.zero;
        Camera.main.transform.localEulerAngles = new Vector3(25, 5, 0);
        // A field of view of 30 lies inside the 15 to 45 band that getField allows.
        Camera.main.fieldOfView = 30;
        CanMove = true;
        CanClick = true;
    }

    public void StartLookTarget(GameObject t_target)
    {
        target = t_target;
        // Input is blocked for the look, and IERetPos is stopped so the two coroutines do not
        // fight over the transform. Both are stopped by name.
        CanClick = false;
        CanMove = false;
        StopCoroutine("IERetPos");
        StartCoroutine("LookTarget");
    }

    public Vector3 GetCamForward()
    {
        // Horizontal unit direction from the rig to the target, found by lifting the rig's point
        // to the target's height.
        return (target.transform.position - new Vector3(transform.position.x, target.transform.position.y, transform.position.z)).normalized;
    }

    public Vector3 GetFowPos()
    {
        // A point 200 units ahead of the target along its forward, raised 30. For example, a
        // target at the origin facing +z gives (0, 30, 200).
        Vector3 fowPos = target.transform.position + target.transform.forward.normalized * 200;
        return new Vector3(fowPos.x, fowPos.y + 30, fowPos.z);
    }

    IEnumerator LookTarget()
    {
        // Detaching ResetPosObj keeps its world pose, so it marks where the rig stood and IERetPos
        // can return there.
        MoveToTarget = false;
        ResetPosObj.transform.parent = null;

        Vector3 org = transform.position;
        Vector3 tar = GetFowPos();

        Vector3 orgforward = transform.forward;
        // The rig ends facing back toward the target, opposite the target's forward.
        Vector3 tarforward = target.transform.forward * -1;


        Vector3 CamPos = Camera.main.transform.position;
        Vector3 CamForwar = Camera.main.transform.forward;

        Vector3 orangle = Camera.main.transform.localEulerAngles;


        float t = 0;
        // t grows by deltaTime, so the move takes about one second. Lerp clamps t, so the last
        // frame lands exactly on the goal.
        while (t < 1)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(org, tar, t);

            transform.forward = Vector3.Lerp(orgforward, tarforward, t);

            // The camera's tilt is eased to level.
            Camera.main.transform.localEulerAngles = Vector3.Lerp(orangle, new Vector3(0, 0, 0), t);

            // Yielding any value waits one frame.
            yield return 1;
        }

    }


	public void ReSetPos()
    {
        StopCoroutine("LookTarget");
    }

    /// <summary>
    /// Reverses LookTarget over about one second. It eases the rig back to ResetPosObj's pose and
    /// the camera pitch to 30 degrees.
    /// </summary>
    public IEnumerator IERetPos()
    {
        Vector3 org = transform.position;
        Vector3 tar = ResetPosObj.transform.position;

        Vector3 orgforward = transform.forward;
        Vector3 tarforward = ResetPosObj.transform.forward;
        Vector3 orgAngle = Camera.main.transform.localEulerAngles;
        float t = 0;
        while (t < 1)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(org, tar, t);
            transform.forward = Vector3.Lerp(orgforward, tarforward, t);
            Camera.main.transform.localEulerAngles = Vector3.Lerp(orgAngle, new Vector3(30F, 0f, 0f), t);
            yield return 1;
        }
        // Reattaching ResetPosObj makes it travel with the rig again. SmoothMove then resumes.
        ResetPosObj.transform.parent = transform;
		MoveToTarget = true;
    }

	//观察自建模型
	public IEnumerator MoveToPos (Vector3 pos,BuildView view = null)
	{
		// Moves across x and z at the rig's current height in about a third of a second, since t
		// grows at three times deltaTime.
		StopCoroutine ("IERetPos");
		MoveToTarget = false;
		Vector3 org = transform.position;
		float t = 0;
		while (t < 1) {
			t += Time.deltaTime * 3;
			transform.position = Vector3.Lerp (org, new Vector3(pos.x,org.y,pos.z),t);
			yield return 1;
		}

		MoveToTarget = true;
		// The goal is set after the slide, so SmoothMove holds the rig at pos and does not drag it
		// back.
		TargetVector3 = pos;
	}

	//打开建筑
	public IEnumerator OpenBuilding (Vector3 pos,BuildView view = null)
	{
		// The building model is hidden before the move. Unlike MoveToPos, this slide also changes
		// height to pos.y.
		if (view != null) {
			view.model.SetActive (false);
		}
		MoveToTarget = false;
		Vector3 org = transform.position;
		float t = 0;
		while (t < 1) {
			t += Time.deltaTime * 3;
			transform.position = Vector3.Lerp (org, new Vector3(pos.x,pos.y,pos.z),t);
			yield return 1;
		}

		MoveToTarget = true;
		TargetVector3 = pos;
		if (view != null) {
			// After the slide, it waits 0.5 s, shows the view's effect, waits 0.8 s more, then
			// plays the ShowBuild2 animation.
			yield return new WaitForSeconds (0.5f);
			view.ShowEffect ();
			yield return new WaitForSeconds (0.8f);
			view.GetComponent<Animation> ().Play ("ShowBuild2");
		}
	}

	//锁定船只
	public void LookAtShip(GameObject shipGo)
	{
		StartLookTarget (shipGo);
	}

	//摄像机震动
	public void ShakeCamera()
	{
		// Panning is blocked during the shake. Restarting Shake by name stops an earlier run, so
		// shakes do not overlap.
		CanMove = false;
		StopCoroutine ("Shake");
		StartCoroutine ("Shake");
	}

	public IEnumerator Shake()
	{
		// iTween shakes the rig by up to 2 units per axis for 1 s. Panning returns 1.5 s after the
		// shake starts.
		iTween.ShakePosition(this.gameObject,new Vector3(2,2,2),1);
        yield return new WaitForSeconds(1.5f);
        CanMove = true;
	}

	public void GotoShipHouse()
	{
		// Zeroes the camera's local offset and detaches ResetPosObj, leaving it at its current
		// world pose.
		Camera.main.transform.localPosition = Vector3.zero;
		ResetPosObj.transform.parent = null;

	}
  
    public GameObject BaseCameraObj;
    public void SetGuildWarPos()
    {
        // Moves BaseCameraObj 800 units along world z; ReSetBaseCamaerObjPos puts it back at the
        // origin.
        BaseCameraObj.transform.position = new Vector3(0, 0, 800);
    }

    public void ReSetBaseCamaerObjPos()
    {
        BaseCameraObj.transform.position = new Vector3(0, 0, 0);
    }
}
