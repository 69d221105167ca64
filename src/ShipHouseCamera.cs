/*
 * Drives a single scene camera that orbits, zooms and refocuses on a selected WarShip, using mouse
 * input on Windows and touch gestures on phones. Every zoom-driven value (distance, height, field
 * of view, pitch) is a Lerp between a min and a max, weighted by camScale in 0..1, while scale
 * holds the value that camScale is moving toward. Focusing goes through SetFocusTarget, which
 * starts RestNewTarget; that coroutine blocks input, glides to an offset pose beside the ship,
 * then records fitPos and resets the pan budget that ChangeZoom uses. Separate coroutines handle
 * the cannon approach, easing back to a rest view, and a decaying circular shake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShipHouseCamera : MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recently awakened instance, assigned in Awake.
    /// </summary>
    public static ShipHouseCamera Instance;

    public Camera cam;

    [HideInInspector]
    public WarShip target;

    private enum GestureState
    {
        click = 0,
        moved,
        scale,
        none
    }

    public enum ViewType
    {
        God = 1,
        ThirdPerson = 2,
        Cannon = 3
    }

    private GestureState curState = GestureState.none;
    public ViewType curViewType = ViewType.ThirdPerson;

    public Animator cameraRoam;

    /// <summary>
    /// Sound handles for the ship house.
    /// </summary>
    private AudioObject shipBurnFX;
    private AudioObject shipMoveFX;

    private Vector2 orgPos;
    private Vector2 curPos;
    private bool cancelShake = false;

    #region MyRegion

    /// <summary>
    /// Each min/max pair below is a range sampled by camScale: 0 gives the min and 1 gives the max.
    /// In the editor, OnDrawGizmos can capture these values from the current camera pose.
    /// </summary>
    public float minDistance = 0;
    public float maxDistance;

    public float minField;
    public float maxField;

    public float minHeight;
    public float maxHeight;

    public float minAngle;
    public float maxAngle;

    #endregion Your Region

    /// <summary>
    /// The zoom factor currently applied to the camera, in 0..1; it is stepped or eased toward
    /// scale.
    /// </summary>
    public float camScale = 0.5f;

    /// <summary>
    /// The zoom factor the input asks for, clamped to 0..1 by the scroll-wheel and pinch handlers.
    /// </summary>
    public float scale = 0.5f;

    /// <summary>
    /// Pinch sensitivity, set in Awake to 2 / Screen.width, so pinching by the full screen width
    /// changes scale by 2.
    /// </summary>
    private float sensitive;//灵敏度

    public float dragAngle;
    private float dragAngleY;

    /// <summary>
    /// Multiplier applied to one-finger drag deltas before rotating; Update sets it by platform.
    /// </summary>
    private float modulus = 1;
    /// <summary>
    /// Gates all input in Update; it is false while RestNewTarget or LookTarget is animating the
    /// camera.
    /// </summary>
    private bool canOperate = false;

    private float orgDis;
    private float curDis;

    public float time;

    public Vector3 pos;
    public Vector3 dir;

    public bool isGodView = false;

    /// <summary>
    /// Camera position at the end of the last RestNewTarget. ChangeZoom uses it as the lower x
    /// bound and the upper z bound for panning.
    /// </summary>
    private Vector3 fitPos;
    /// <summary>
    /// Running totals of the x and z moves ChangeZoom has accepted since the last refocus, held in
    /// 0..60 and -25..0.
    /// </summary>
    private float addX;
    private float addZ;

    /// <summary>
    /// Decay weight for rotation inertia. Input resets it to 1, and Rotate lowers it by the frame
    /// time, so a swing fades out within about a second.
    /// </summary>
    public float t = 1;

    public WarShip CannonTarget;

    /// <summary>
    /// Looked up fresh on every access. It is null whenever the player's ShipHouse handler is not a
    /// ShipHouseController.
    /// </summary>
    private ShipHouseController shiphouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }

    void Awake()
    {
        Instance = this;
        // Read once, so a later change in screen width does not change pinch sensitivity.
        sensitive = 2.0f / Screen.width;
        if (!cam)
        {
            cam = Camera.main;
        }
    }

    void Update()
    {
        if (curViewType == ViewType.ThirdPerson)
        {
            if (!canOperate)
            {
                return;
            }

            switch (Application.platform)
            {
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                    // Runs every frame, not only while the button is down. The last dragAngle
                    // keeps turning the camera after release, scaled down as t falls.
                    Rotate(dragAngle);
                    if (Input.GetMouseButton(0))
                    {
                        t = 1;
                        dragAngle = Input.GetAxis("Mouse X") * 2;
                    }
                    break;

                case RuntimePlatform.WP8Player:
                    modulus = 3;
                    break;

                case RuntimePlatform.Android:
                    modulus = 1;
                    break;

                case RuntimePlatform.IPhonePlayer:
                    modulus = 1;
                    break;
            }

            //处理鼠标中间滚轮
            if (Input.GetAxis("ScrollWheel") != 0)
            {
                scale -= Input.GetAxis("ScrollWheel") * 1f;
                scale = Mathf.Clamp01(scale);
                // Scroll moves the camera 100 units along its view direction per axis unit, as
                // well as changing scale.
                Vector3 tmpPos = cam.transform.forward * Input.GetAxis("ScrollWheel") * 100;
                ChangeZoom(tmpPos);
            }

            if (Input.touchCount == 1)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    curState = GestureState.click;
                }
                else if (Input.touches[0].phase == TouchPhase.Moved && target)
                {
                    t = 1;
                    // One-finger horizontal drag orbits the ship, and only while a target is set.
                    Rotate(Input.touches[0].deltaPosition.x * modulus);
                }
            }
            else if (Input.touchCount == 2)
            {
                if (Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began)
                {
                    // Stores the starting finger spread, so the first Moved frame has a baseline.
                    orgDis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                }
                else if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved)
                {
                    curDis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
                    // Example: fingers spreading from 200 to 300 px on a 1000 px screen give
                    // sensitive 0.002, so scale drops by 0.2 (zoom in). The camera then moves 50
                    // units forward.
                    scale += (orgDis - curDis) * sensitive;
                    scale = Mathf.Clamp01(scale);

                    Vector3 tmpPos = cam.transform.forward * (curDis - orgDis) * 0.5f;
                    ChangeZoom(tmpPos);
                    // Rebasing keeps each step incremental instead of measured from the touch
                    // start.
                    orgDis = curDis;
                }
            }
        }
    }

    /// <summary>
    /// Waits one second to match the one-second iTween move in SetConnonToTarget, then asks the
    /// controller to swap to the selected ship's model.
    /// </summary>
    IEnumerator WaitForSecond()
    {
        yield return new WaitForSeconds(1f);
        shiphouseController.ChangeModel(shiphouseController.curSelectShip);
    }

    //旋转
    void Rotate(float delta)
    {
        curState = GestureState.moved;
        t -= Time.deltaTime;
        if (target)
        {
            // Mathf.Lerp clamps its weight. Once t reaches 0 the step is 0, and at t = 1 the step
            // is half of delta degrees around the world up axis through the ship.
            transform.RotateAround(target.transform.position, Vector3.up, Mathf.Lerp(0, delta * 0.5f, t));
        }
        else
        {
            transform.Rotate(Vector3.up, delta * 0.5f, Space.World);
        }
    }

    void RotateY(float delta)
    {
        curState = GestureState.moved;
        t -= Time.deltaTime;
        // Limits one step to between -10 and 30 degrees, not the camera's total pitch.
        delta = ClampAngle(delta, -10f, 30f);

        Debug.LogError(transform.localRotation.eulerAngles);

        transform.RotateAround(transform.position, transform.right, Mathf.Lerp(0, delta * 0.5f, t));
    }

    /// <summary>
    /// Wraps the angle by one turn only when it lies outside -360..360, then clamps it. For
    /// example, -370 becomes -10 before the clamp.
    /// </summary>
    public float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;

        if (angle > 360)
            angle -= 360;

        return Mathf.Clamp(angle, min, max);
    }

    void Click(Vector2 scrPos)
    {
        if (curViewType == ViewType.ThirdPerson)
        {
            RaycastHit hit;
            // Clicking empty space, where the ray hits no collider, clears the target. A hit on a
            // collider without a WarShip changes nothing.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(scrPos), out hit))
            {
                if (hit.collider.GetComponent<WarShip>())
                {
                    hit.collider.GetComponent<WarShip>().OnMouseEvent();
                }
            }
            else
            {
                target = null;
            }
            print("Click");
            curState = GestureState.none;
        }
    }

    void FallowTarget()
    {
        if (curViewType == ViewType.ThirdPerson)
        {
            // Frame-rate scaled easing: each call closes about 2 × deltaTime of the remaining gap.
            transform.position = Vector3.Lerp(transform.position, GetFallowPos(), Time.deltaTime * 2f);
            transform.forward = Vector3.Lerp(transform.forward, GetCamForward(), Time.deltaTime * 2f);
        }
    }

    void ChangeScale()
    {
        curState = GestureState.scale;

        camScale = scale;
        // Applies scale at once, with no easing, unlike ChangeScaleSize and LookTarget.
        cam.fieldOfView = Mathf.Lerp(minField, maxField, camScale);
        transform.position = new Vector3(transform.position.x, GetHeight(), transform.position.z);
        cam.transform.localEulerAngles = new Vector3(GetX_Angle(), 0, 0);
    }

    public void ChangeZoom(Vector3 tmpPos)
    {
        curState = GestureState.scale;

        camScale = scale;
        // The totals grow before any check below. Moves later rejected by the height or
        // world-bound tests still count toward the budget.
        addX += tmpPos.x;
        addZ += tmpPos.z;

        // A step that crosses a limit is dropped whole. For example, addX 55 plus a step of 10
        // clamps to 60, but x does not move at all that frame.
        if (addX >= 60f)
        {
            addX = 60f;
            tmpPos.x = 0;
        }
        else if (addX <= 0f)
        {
            addX = 0f;
            tmpPos.x = 0;
        }

        if (addZ <= -25f)
        {
            addZ = -25f;
            tmpPos.z = 0;
        }
        else if (addZ >= 0)
        {
            addZ = 0f;
            tmpPos.z = 0;
        }

        // The camera moves only if its new height stays strictly between 14 and 100. Otherwise x
        // and z are skipped as well.
        if (transform.position.y + tmpPos.y > 14f)
        {
            if (transform.position.y + tmpPos.y < 100f)
            {
                // World bounds for panning: x from fitPos.x to 185, and z from -145 to fitPos.z.
                if (transform.position.x + tmpPos.x < fitPos.x)
                {
                    tmpPos.x = 0;
                }
                else if (transform.position.x + tmpPos.x > 185)
                {
                    tmpPos.x = 0;
                }

                if (transform.position.z + tmpPos.z > fitPos.z)
                {
                    tmpPos.z = 0;
                }
                else if (transform.position.z + tmpPos.z < -145)
                {
                    tmpPos.z = 0;
                }

                transform.position += tmpPos;
            }
        }

        // Pitch follows camScale even when the position did not move.
        cam.transform.localEulerAngles = new Vector3(GetX_Angle(), 0, 0);
    }

    Vector3 GetFallowPos()
    {
        if (!target)
        {
            return transform.position;
        }

        Vector3 pos;
        // Backs off from the ship along the flat camera-to-ship direction by the zoomed distance,
        // then replaces y with the zoomed height.
        pos = (target.transform.position - GetDis() * GetCamForward());
        pos.y = Mathf.Lerp(minHeight, maxHeight, camScale);

        return pos;
    }

    float GetDis()
    {
        return Mathf.Lerp(minDistance, maxDistance, camScale);
    }

    float GetHeight()
    {
        return Mathf.Lerp(minHeight, maxHeight, camScale);
    }

    Vector3 GetPos()
    {
        Vector3 tarPos = target.transform.position + target.transform.forward.normalized;

        return new Vector3(tarPos.x + 60, GetHeight(), tarPos.z - 40);
    }

    /// <summary>
    /// Samples the height range, not minField and maxField.
    /// </summary>
    float GetFieldView()
    {
        return Mathf.Lerp(minHeight, maxHeight, camScale);
    }

    float GetX_Angle()
    {
        return Mathf.Lerp(minAngle, maxAngle, camScale);
    }

    Vector3 GetCamForward()
    {
        if (target != null)
        {
            // Projects the camera onto the ship's height, so the direction is horizontal and pitch
            // comes only from the child camera's angle.
            return (target.transform.position - new Vector3(transform.position.x, target.transform.position.y, transform.position.z)).normalized;
        }
        else
        {
            return Vector3.zero;
        }
    }

    Vector3 GetGodForward()
    {
        if (target != null)
        {
            // Points from the camera toward the world origin rather than toward the ship; only the
            // ship's height is borrowed.
            return (Vector3.zero - new Vector3(transform.position.x, target.transform.position.y, transform.position.z)).normalized;
        }
        else
        {
            return Vector3.zero;
        }
    }

    IEnumerator LookTarget()
    {
        canOperate = false;
        yield return null;
        float t = 0;
        // The Lerp weight grows each frame, so the ease speeds up and lands on the end state after
        // about one second.
        while (t < 1)
        {
            t += Time.deltaTime;
            transform.forward = Vector3.Lerp(transform.forward, GetRestForward(), t);

            camScale = Mathf.Lerp(camScale, scale, t);
            cam.fieldOfView = Mathf.Lerp(minField, maxField, camScale);
            transform.position = new Vector3(transform.position.x, GetHeight(), transform.position.z);
            cam.transform.localEulerAngles = new Vector3(GetX_Angle(), 0, 0);
            yield return null;
        }
        FallowTarget();
        Stop();

        canOperate = true;
    }

    Vector3 GetRestForward()
    {
        if (target != null)
        {
            // The rest view looks back along the ship, facing its bow.
            return target.transform.forward * -1;
        }
        else
        {
            return Vector3.zero;
        }
    }

    public void Stop()
    {
        // StopCoroutine with a name only stops coroutines started by that same name.
        StopCoroutine("LookTarget");
        StopCoroutine("ChangeScaleSize");
    }

    void Drag(Vector2 delta)
    {
        curState = GestureState.moved;
        // Screen delta maps to the world x/z plane without scaling.
        Vector3 tmpPos = new Vector3(delta.x, 0, delta.y);
        transform.position += tmpPos;
    }

    public void PlayRoam()
    {
        if (cameraRoam)
        {
            cameraRoam.Play("CameraRoam");
        }
    }

    /// <summary>
    /// Horizontal distance only; the y difference is ignored.
    /// </summary>
    private float GetDisOfHorizontalPlane(Vector3 P_1, Vector3 P_2)
    {
        Vector2 p1 = new Vector2(P_1.x, P_1.z);
        Vector2 p2 = new Vector2(P_2.x, P_2.z);

        return Vector2.Distance(p1, p2);
    }

    IEnumerator ChangeScaleSize()
    {
        float t = 0f;

        while (t < 1)
        {
            t += Time.deltaTime;
            camScale = Mathf.Lerp(camScale, scale, t);
            cam.fieldOfView = Mathf.Lerp(minField, maxField, camScale);
            transform.position = new Vector3(transform.position.x, GetHeight(), transform.position.z);
            cam.transform.localEulerAngles = new Vector3(GetX_Angle(), 0, 0);
            yield return null;
        }
    }

    public void SetFocusTarget(WarShip target)
    {
        canOperate = true;
        if (target != null)
        {
            this.target = target;
            StartCoroutine("RestNewTarget");
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void SetConnonToTarget(WarShip target)
    {
        CannonTarget = target;
        iTween.MoveTo(transform.gameObject, new Vector3(target.transform.position.x + 30, target.transform.position.y + 16, target.transform.position.z), 1);
        iTween.RotateTo(transform.gameObject, new Vector3(5, -90, 0), 1);

        StartCoroutine(WaitForSecond());
    }

    public IEnumerator LookToCannon()
    {
        float t = 0;
        Vector3 nowPos = transform.position;
        // Aims at a point 3 units short of the ship along the camera's current line to it, raised
        // 20 above the start height.
        Vector3 tarPos = target.transform.position - (target.transform.position - transform.position).normalized * 3;
        while (t < 1)
        {
            t += Time.deltaTime;
            transform.position = Vector3.Lerp(nowPos, new Vector3(tarPos.x, nowPos.y + 20, tarPos.z), t);
            transform.forward = Vector3.Lerp(transform.forward, target.transform.position - transform.position, t);
            yield return 1;
        }
    }

    public float posX;
    public float posZ;

    public IEnumerator RestNewTarget()
    {
        canOperate = false;
        float posY = (0.1388889f * (129 - target.externts.z) - 25) * -1;
        // Wider ships in z get a smaller extra x offset. For example, externts.z of 57 gives (129
        // - 57) × 0.1388889 × 6 ≈ 60, which GetFowPos adds to x.
        float posx = 0.1388889f * (129 - target.externts.z) * 6;
        posX = posx;
        if (target == null) yield return new WaitForSeconds(0.1f);

        float t = 1;
        // Counts down by fixedDeltaTime per rendered frame. With a step of 0.02 this is about 50
        // frames. The first weight is close to 1, so the camera jumps almost all the way at once
        // and then settles with smaller weights.
        while (t > 0)
        {
            t -= Time.fixedDeltaTime;
            transform.position = Vector3.Lerp(transform.position, GetFowPos(), t);
            Camera.main.transform.localEulerAngles = Vector3.Lerp(Camera.main.transform.localEulerAngles, Vector3.zero, t);

            camScale = Mathf.Lerp(camScale, scale, t);
            cam.fieldOfView = Mathf.Lerp(minField, maxField, camScale);
            transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, 294, 0), t);
            yield return null;
        }
        // Captured after the move, so the ChangeZoom pan limits are measured from this focus pose.
        fitPos = transform.localPosition;
        addX = 0;
        addZ = 0;
        canOperate = true;
    }

    public Vector3 GetFowPos()
    {
        Vector3 tarPos = target.transform.position + target.transform.forward.normalized;

        // Fixed offset from a point one unit ahead of the ship's bow: 80 + posX in x, 10 up, and
        // 60 + posZ back in z.
        return new Vector3(tarPos.x + 80 + posX, tarPos.y + 10, tarPos.z - 60 - posZ);
    }

    void UpdateGodView()
    {
        if (curViewType == ViewType.God)
        {
            // Eases toward the public pos field while facing the world origin, at twice the
            // third-person rate.
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * 4f);
            transform.forward = Vector3.Lerp(transform.forward, GetGodForward(), Time.deltaTime * 4f);
        }
    }

    public void SwitchViewType()
    {
    }

    #region Shake Camera

    public void StartShake(float shakeStrength = 0.2f, float rate = 14, float shakeTime = 0.4f)
    {
        cancelShake = false;
        StartCoroutine(ShakeCamera(shakeStrength, rate, shakeTime));
    }

    public void StopShake()
    {
        cancelShake = true;
    }

    IEnumerator ShakeCamera(float shakeStrength = 0.2f, float rate = 14, float shakeTime = 0.4f)
    {
        float t = 0;
        // Example with the defaults: 0.4 s of shake, where t goes from 0 to 1 and the offset
        // circles 14 radians (about 2.2 turns) while its radius shrinks from 0.2 to 0.
        float speed = 1 / shakeTime;
        Vector3 orgPosition = transform.localPosition;

        while (t < 1 && !cancelShake)
        {
            t += Time.deltaTime * speed;
            transform.position = orgPosition + new Vector3(Mathf.Sin(rate * t), Mathf.Cos(rate * t), 0) * Mathf.Lerp(shakeStrength, 0f, t);
            yield return null;
        }
        // Cleared here so a StopShake that ends this loop does not also stop the next shake early.
        cancelShake = false;
        transform.position = orgPosition;
    }

    #endregion Shake Camera

    /// <summary>
    /// Editor-only toggles read in OnDrawGizmos. Setting one runs its action once, after which it
    /// resets itself.
    /// </summary>
    public bool GetMin;
    public bool SetMin;
    public bool GetMax;
    public bool SetMax;
    public WarShip recordTarget;
    public float length;

    public Animation anim;

    void OnDrawGizmos()
    {
        if (!cam)
        {
            cam = Camera.main;
        }

        // The yellow cube marks where FallowTarget would place the camera for the current
        // camScale.
        if (target)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawCube(GetFallowPos(), Vector3.one);
        }

        if (recordTarget)
        {
            if (GetMin)
            {
                GetMin = false;
                // Captures the current pose as the zoom-in end: flat distance to recordTarget,
                // height, field of view and pitch. Min and max are then sampled by camScale.
                minDistance = GetDisOfHorizontalPlane(recordTarget.transform.position, transform.position);
                minHeight = transform.position.y;
                minField = cam.fieldOfView;
                minAngle = transform.localEulerAngles.x;
            }
            else if (GetMax)
            {
                GetMax = false;
                maxDistance = GetDisOfHorizontalPlane(recordTarget.transform.position, transform.position);
                maxHeight = transform.position.y;
                maxField = cam.fieldOfView;
                maxAngle = transform.localEulerAngles.x;
            }
            else if (SetMin)
            {
                SetMin = false;
                camScale = 0;
                // Previews the min end of the range. Position and facing are taken from target,
                // not recordTarget, so nothing moves unless target is set.
                transform.position = GetFallowPos();
                transform.forward = GetCamForward();
            }

            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 1f);

            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(recordTarget.transform.position, recordTarget.transform.position + recordTarget.transform.up * 20);
        }
    }
}
