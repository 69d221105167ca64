/*
 * Orbit-and-zoom camera around targetTrans. Each LateUpdate, while operation is allowed and no
 * blocking UI object is selected, mouse or single-touch drags set drag angles. Horizontal rotation
 * then glides off as rotateTime decays, vertical drags change the height, and the wheel or a pinch
 * changes the field of view within limits. SetFocusTarget runs RestNewTarget, which resets the
 * pose and blocks input while zooming to a field of view based on the ship's size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ShipCamera : MonoBehaviour
{
    public Transform targetTrans;
    public float horizontalRotateModulus = 1;
    public float verticalRotateModulus = 1;
    public int minHight = 15;
    public int maxHight = 120;
    public int minFieldView = 20;
    public int maxFieldView = 60;

    public Camera mainCamera;

    public Transform parent;
    /// <summary>
    /// Holds the seconds left in the horizontal glide. It is set to 1 on each drag frame and used
    /// as the lerp factor, which Mathf.Lerp clamps, so turning stops at 0.
    /// </summary>
    private float rotateTime;
    private float dragAngleX;
    private float dragAngleY;
    private float startDistance;
    private float currentDistance;
    private float sensitive;
    public static ShipCamera instance;
    private bool canOperate = false;
    private WarShip target;
    private bool IsOverUI
    {
        get
        {
            if (IsGuide)
                return false;
            if (UICamera.selectedObject == null)
                return false;
            // Only a selected object on layer 14 blocks input, and not if it carries a widget with
            // alpha at or below 0.01.
            if (UICamera.selectedObject.layer == 14)
            {
                if (UICamera.selectedObject.GetComponent<UIWidget>() != null)
                {
                    if (UICamera.selectedObject.GetComponent<UIWidget>().color.a <= 0.01)
                        return false;
                }
                return true;
            }

            {
                return false;
            }

        }
    }

    public bool IsGuide;

    void Awake()
    {
        instance = this;
        sensitive = 2f / Screen.width;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.WP8Player:
                {
                    // On mobile the horizontal factor drops to a fifth, so the default 1 becomes
                    // 0.2.
                    horizontalRotateModulus /= 5;
                    break;
                }
        }
    }


    void LateUpdate()
    {
        // Zeroing the drag angles here also stops any glide in progress, so no turn resumes when
        // input returns.
        if (canOperate == false || IsOverUI == true)
        {
            dragAngleX = 0;
            dragAngleY = 0;
            return;
        }

        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                // Runs every frame, not only while the button is held, so the last drag keeps
                // turning the camera until rotateTime runs out.
                RotateCameraHorizontal();
                if (Input.GetMouseButton(0))
                {
                    rotateTime = 1;
                    dragAngleX = Input.GetAxis("Mouse X");
                    dragAngleY = Input.GetAxis("Mouse Y");
                    RotateCameraVertical();
                }
                if (Input.GetAxis("ScrollWheel") != 0)
                {
                    float distance = Input.GetAxis("ScrollWheel");
                    float fieldView = mainCamera.fieldOfView;
                    // Scrolling forward narrows the view: a wheel value of 0.1 takes 1 degree off,
                    // clamped to minFieldView..maxFieldView.
                    fieldView = Mathf.Clamp(fieldView - distance * 10, minFieldView, maxFieldView);
                    mainCamera.fieldOfView = fieldView;
                }
                break;
            case RuntimePlatform.WP8Player:
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                {
                    RotateCameraHorizontal();
                    if (Input.touchCount == 1)
                    {
                        if (Input.touches[0].phase == TouchPhase.Moved)
                        {
                            rotateTime = 1;
                            dragAngleX = Input.touches[0].deltaPosition.x;
                            dragAngleY = Input.touches[0].deltaPosition.y;
                            RotateCameraVertical();
                        }
                    }
                    else if (Input.touchCount == 2)
                    {
                        // startDistance is set only when a touch begins. Each Moved frame
                        // therefore applies the whole spread since then, not just that frame's
                        // change.
                        if (Input.touches[0].phase == TouchPhase.Began ||
                            Input.touches[1].phase == TouchPhase.Began)
                        {
                            startDistance = Vector2.Distance(Input.touches[0].position,
                                Input.touches[1].position);
                        }
                        else if (Input.touches[0].phase == TouchPhase.Moved ||
                            Input.touches[1].phase == TouchPhase.Moved)
                        {

                            currentDistance = Vector2.Distance(Input.touches[0].position,
                                Input.touches[1].position);
                            // sensitive is 2/Screen.width, so spreading the fingers narrows the
                            // view. On a 1000-pixel screen, going from 200 to 300 pixels apart
                            // gives -0.2, taking 0.4 degrees off per Moved frame.
                            float distance = (startDistance - currentDistance) * sensitive;
                            float fieldView = mainCamera.fieldOfView;
                            fieldView = Mathf.Clamp(fieldView + distance * 2, minFieldView, maxFieldView);
                            mainCamera.fieldOfView = fieldView;
                        }
                    }
                    break;

                }
        }
    }

    void RotateCameraHorizontal()
    {
        rotateTime -= Time.deltaTime;
        horizontalRotateModulus = Mathf.Clamp01(horizontalRotateModulus);
        if (Mathf.Abs(dragAngleX) >= Mathf.Abs(dragAngleY))
        {
            // Only the dominant axis acts: this turns when the x delta is at least the y delta,
            // and RotateCameraVertical handles the other case. For example, dragAngleX 3 with
            // modulus 0.2 at rotateTime 0.5 turns 0.3 degrees.
            transform.RotateAround(targetTrans.position, targetTrans.up, Mathf.Lerp(0, dragAngleX * horizontalRotateModulus, rotateTime));
        }
    }

    public void RotateCameraVertical()
    {
        verticalRotateModulus = Mathf.Clamp01(verticalRotateModulus);
        if (Mathf.Abs(dragAngleX) < Mathf.Abs(dragAngleY))
        {

            Vector3 tmpPos = transform.localPosition;
            // Height changes only while it is already within minHight..maxHight. Because
            // rotateTime is 1 on drag frames, the lerp yields y minus the scaled drag, so 50 with
            // a drag of 4 gives 46, which is then clamped.
            if (tmpPos.y >= minHight && tmpPos.y <= maxHight)
            {
                float y = Mathf.Lerp(0, tmpPos.y - dragAngleY * verticalRotateModulus, rotateTime);
                y = Mathf.Clamp(y, minHight, maxHight);
                tmpPos.y = y;
                transform.localPosition = tmpPos;
                transform.LookAt(targetTrans.position);
            }
        }
    }

    public void SetFocusTarget(WarShip target)
    {
        canOperate = true;
        if (target != null)
        {
            this.target = target;
            // The canOperate set above is cleared at once by the coroutine's first step, which
            // runs before StartCoroutine returns.
            StartCoroutine("RestNewTarget");
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public IEnumerator RestNewTarget()
    {
        canOperate = false;
        parent.transform.localPosition = Vector3.zero;
        parent.transform.localEulerAngles = Vector3.zero;
        Vector3 tmpPos = new Vector3(-145, minHight, 325);
        Vector3 tmpRot = new Vector3(2, 148, 0);
        transform.localPosition = tmpPos;
        transform.localEulerAngles = tmpRot;
        transform.LookAt(targetTrans.position);
        // Shorter ships get a wider view: extents.z 35 gives 20 + 10 = 30 with the default
        // minimum, while 200 gives 13.5 and is clamped to 20.
        float addField = minFieldView + (135 - target.externts.z) / 10;
        addField = Mathf.Clamp(addField, minFieldView, maxFieldView);
        // This is integer division, so the default 20 starts the zoom at 10.
        mainCamera.fieldOfView = minFieldView / 2;
        int speed = 2;
        float t = 0f;
        while (t < 1)
        {
            t += Time.deltaTime;
            // t * speed reaches 1 after half a second, so the view holds at addField for the rest
            // of the roughly one-second loop before input is re-enabled.
            mainCamera.fieldOfView = Mathf.Lerp(minFieldView / 2, addField, t * speed);

            yield return 1;
        }

        canOperate = true;
        yield break;
    }

    /// <summary>
    /// Wraps the angle by at most one turn and then clamps it: 370 with limits -90..90 becomes 10.
    /// </summary>
    float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
