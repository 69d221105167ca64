/*
 * Moves this transform sideways as a card carousel. InitCards collects the active card objects,
 * and SortCards lays them out cellWidth apart starting at x = 0. Update then follows mouse or
 * single-touch drags through Drag. On release, GetCurrentIndex picks the nearest card and a
 * per-frame step of size vx. ResetPos then moves the container one step per frame until card index
 * sits at the origin, where x = -index * cellWidth. No input is handled until InitCards has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragHero : MonoBehaviour
{
    #region  字段
    public float vx = 1;
    public float speed = 50;                                     // 卡牌移动速度
    public float cellOffScal = 0.05f;
    public float cellWidth;
    public List<UITexture> cardScriptList;        //卡牌引用列表
    public float yawAmount = 20.0f;
    List<Transform> cardTranList = new List<Transform>();         //卡牌Transform列表
    private bool isResetPos;                                     // 是否重置卡牌坐标
    private float drag;
    private int index;                                           // 当前显示卡牌的下标
    private Vector3 curPos;
    private Vector3 tempScale;
    /// <summary>
    /// Set only by InitCards; until then Update ignores all input and never snaps.
    /// </summary>
    private bool isInitFinish;
    #endregion

	// Use this for initialization
    void Start()
    {
        index = 0;
        // Drag and ResetPos change only curPos.x, so the y and z captured here are kept while
        // dragging.
        curPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (isInitFinish)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.OSXWebPlayer:
                case RuntimePlatform.WindowsWebPlayer:
                case RuntimePlatform.WindowsEditor:
                    // Branch order matters: on the frame the button goes down the first, empty
                    // branch wins, so Drag starts on the following frame.
                    if (Input.GetMouseButtonDown(0))
                    {

                    }
                    else if (Input.GetMouseButton(0))
                    {
                        Drag();
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        GetCurrentIndex();
                    }
                    break;
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                case RuntimePlatform.WP8Player:
                    // Only a single touch counts; with a second finger down, neither dragging nor
                    // the choice of a target card starts.
                    if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        Drag();
                    }

                    if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        GetCurrentIndex();
                    }
                    break;
                default:
                    break;
            }

            // isResetPos is cleared only by ResetPos, so snapping continues frame after frame,
            // even if a new drag begins before it reaches its target.
            if (isResetPos)
            {
                ResetPos();
            }
        }
    }

    private void Drag()
    {
        // The axis value is scaled by frame time, and it is cut to a third when dragging right at
        // the first card or left at the last, so overscroll meets resistance. Example: axis 1 and
        // deltaTime 0.02 give 0.6, so x moves 0.6 * 50 = 30, or 10 at an edge. The value stays in
        // drag, and GetCurrentIndex reads its sign as the direction of the last movement.
        drag = Input.GetAxis("Mouse X") * Time.deltaTime * 30;
        if (drag > 0 && index == 0 || drag < 0 && index == CellCount - 1)
        {
            drag /= 3;
        }
        curPos.x += drag * speed;
        transform.localPosition = curPos;
    }

    public void NextPage()
    {
        if (index < cardTranList.Count - 1)
        {
            // After SortCards, card i sits at x = i * cellWidth, so negating its position brings
            // it to the origin; curPos is resynced so later drags continue from here.
            transform.localPosition = - cardTranList[index + 1].localPosition;
            curPos = transform.localPosition;
            index++;
        }
    }

    /// <summary>
    /// Counts only active card objects; InitCards adds active ones only, so this is below
    /// cardTranList.Count only if a card is deactivated afterwards.
    /// </summary>
    private int CellCount
    {
        get
        {
            int count = 0;
            foreach (Transform tran in cardTranList)
            {
                if (tran.gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }

    private void GetCurrentIndex()
    {
        isResetPos = true;
        // Pulled right past the first card: card 0 becomes the target and the step points left,
        // back to x = 0.
        if (drag >= 0 && curPos.x >= 0)
        {
            index = 0;
            drag = -vx;
            return;
        }
        else if (drag <= 0 && curPos.x < -cellWidth * (CellCount - 1))
        {
            drag = vx;
            index = CellCount - 1;
            return;
        }
        for (int i = 0; i < CellCount - 1; i++)
        {
            // A card wins once x is inside its half-width band. Example with cellWidth 100 and
            // four cards: at x = -130, i = 1 passes because 130 < 150, and 130 is not below 100,
            // so the step is +vx and the snap goes right to -100. At x = -80 the same card wins,
            // but the step is -vx.
            if (Mathf.Abs(curPos.x) < cellWidth / 2 + i * cellWidth)
            {
                index = i;
                if (Mathf.Abs(curPos.x) < i * cellWidth)
                {
                    drag = -vx;
                }
                else
                {
                    drag = vx;
                }
                return;
            }
        }
        // Past the last midpoint the last card is the target; ResetPos clamps at once when the
        // position already lies at or beyond the target on the step's side.
        if (drag >= 0)
        {
            drag = -vx;
        }
        else
        {
            drag = vx;
        }
        index = CellCount - 1;
    }

    private void ResetPos()
    {
        // drag now holds the ±vx step set by GetCurrentIndex, added once per frame without
        // frame-time scaling.
        curPos.x += drag;
        if (drag > 0)
        {
            // With a positive step, reaching or passing the target clamps x to it and ends
            // snapping; the negative branch mirrors this from the other side.
            if (curPos.x >= -index * cellWidth)
            {
                curPos.x = -index * cellWidth;
                isResetPos = false;
            }
            transform.localPosition = curPos;
        }
        else
        {
            if (curPos.x <= -index * cellWidth)
            {
                curPos.x = -index * cellWidth;
                isResetPos = false;
            }
            transform.localPosition = curPos;
        }

    }

    public void InitCards(List<GameObject> objList)
    {
        // Only active objects are kept, in the order given, and that order becomes card order and
        // index order.
        cardTranList.Clear();
        for (int i = 0; i < objList.Count; i++)
        {
            if (objList[i].activeSelf)
                cardTranList.Add(objList[i].transform);
        }
        SortCards();
        isInitFinish = true;
    }

    public int GetIndex()
    {
        return index;
    }

    private void SortCards()
    {
        for (int i = 0; i < cardTranList.Count; i++)
        {
            Vector3 pos = Vector3.zero;
            if (i == 0)
            {
                cardTranList[i].localPosition = pos;
            }
            else
            {
                // Each card goes one cellWidth right of the previous one; with cellWidth 100,
                // cards land at x = 0, 100, 200 with y and z at zero.
                pos.x = cardTranList[i - 1].localPosition.x + cellWidth;
                cardTranList[i].localPosition = pos;
            }

        }
    }

}
