/*
 * Scrolls one slot wheel down by moveSpeed each frame and jumps it back to its start position once
 * y falls to -410. This continues until ShowResult sets a stop height, which the next Update snaps
 * to before the wheel stops moving.
 */
using UnityEngine;

public class SlotsWheelItem : MonoBehaviour
{
    public Transform wheelTransform;

    bool isMove = false;
    bool isShowResult = false;
    Vector3 wheelInitPos;
    int offsetY;
    float moveSpeed;

    void Start()
    {
        wheelInitPos = wheelTransform.localPosition;
    }

    void Update()
    {
        if (isMove == true)
        {
            Vector3 pos = wheelTransform.localPosition;
            if (isShowResult == true)
            {
                pos.y = offsetY;
                wheelTransform.localPosition = pos;
                WheelEndMoving();
            }
            else
            {
                if (pos.y <= -410f)
                {
                    wheelTransform.localPosition = wheelInitPos;
                }
                else
                {
                    pos.y -= moveSpeed;
                    wheelTransform.localPosition = pos;
                }
            }
        }
    }

    public void WheelStartMoving(float moveSpeed)
    {
        this.moveSpeed = moveSpeed;
        isMove = true;
    }

    public void WheelEndMoving()
    {
        isMove = false;
        isShowResult = false;
    }

    public void ShowResult(int offsetY)
    {
        // Update applies this only while the wheel is moving; otherwise the flag waits until
        // WheelStartMoving.
        this.offsetY = offsetY;
        isShowResult = true;
    }

    public void SetMoveSpeed(float moveSpeed)
    {
        // Non-positive speeds get 5 added, so slowing a wheel from 2 by 2 gives 5 rather than 0,
        // and the wheel keeps spinning until ShowResult.
        this.moveSpeed = moveSpeed <= 0f ? (moveSpeed + 5f) : moveSpeed;
    }

    public float GetMoveSpeed()
    {
        return moveSpeed;
    }

    public bool IsMoveing
    {
        get { return isMove; }
    }
}
