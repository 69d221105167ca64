/*
 * Fits a panel's children to screens other than the 1024x768 design size. A style change, a change
 * to one of the nine anchor objects, or setting Adaptive makes the next Update run a pass. The
 * first pass reads the screen and bounds, then scales every direct child's position per axis and
 * its scale by the smaller ratio. Every pass then snaps the assigned anchors to screen edges or
 * center. h3 takes the top, middle and bottom center anchors; v3 takes the middle left, center and
 * right anchors; p4 takes the four corners; p9 takes all nine.
 */
using UnityEngine;
using System.Collections;
using System.Collections;

//这个脚本是  定义一个基于1024*768的设计分辨率。布置  九宫格位置， 一个九宫格区域的布置有 左右上中下 。

//9 宫格  由9个游戏物体， 和一个panel 组成。游戏物体名字 参数： topleft，topcenter,topright, midleft ,midcenter, midright , buttomleft, buttomcenter，buttomright 。其余的9宫格 like 4宫格 由这9宫格演化而来。
//panel 作用： 刷新UI 的宽度。
//父物体  必须为panel。

public class UILayout : MonoBehaviour
{
    #region private
    /// <summary>
    /// Any m_ setter whose value really changes sets this. Update reads it and clears it.
    /// </summary>
    bool hasChanged = false;
    private ArrayList m_alPositionalRelationship = new ArrayList();
    /// <summary>
    /// These are serialized but hidden in the inspector. The m_ properties below are the way to
    /// change them that also marks the layout for a new pass.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private eStyle style;
    [HideInInspector]
    [SerializeField]
    private GameObject topcenter;
    [HideInInspector]
    [SerializeField]
    private GameObject midcenter;
    [HideInInspector]
    [SerializeField]
    private GameObject buttomcenter;
    [HideInInspector]
    [SerializeField]
    private GameObject topright;
    [HideInInspector]
    [SerializeField]
    private GameObject topleft;
    [HideInInspector]
    [SerializeField]
    private GameObject midright;
    [HideInInspector]
    [SerializeField]
    private GameObject midleft;
    [HideInInspector]
    [SerializeField]
    private GameObject buttomright;
    [HideInInspector]
    [SerializeField]
    private GameObject buttomleft;

    public GameObject go1, go2, go3;
    /// <summary>
    /// Setting this true forces one layout pass. Update sets it back to false.
    /// </summary>
    public bool Adaptive = false;
    /// <summary>
    /// Filled by UpdateWHS. x and y hold the center of the children's bounds before scaling. z and
    /// w hold the screen width and height in pixels, which MoveGameobject uses as the layout size.
    /// </summary>
    public Vector4 v4;
    #endregion

    #region public

    /// <summary>
    /// The setter compares first, so assigning the same style again does not start a pass.
    /// </summary>
    public eStyle m_style
    {
        get { return style; }
        set
        {
            if (style != value)
            {
                style = value;
                hasChanged = true;
            }
        }
    }

    // 十字 v3  。板块摆放位置 前提
    public GameObject m_topcenter
    {
        get { return topcenter; }
        set
        {
            if (topcenter != value)
            {
                topcenter = value;
                hasChanged = true;
            }
        }
    }

    public GameObject m_midcenter
    {
        get { return midcenter; }
        set
        {
            if (midcenter != value)
            {
                midcenter = value;
                hasChanged = true;
            }
        }
    }
    public GameObject m_buttomcenter
    {
        get { return buttomcenter; }
        set
        {
            if (buttomcenter != value)
            {
                buttomcenter = value;
                hasChanged = true;
            }
        }
    }

    // 九宫格位置 p9
    public GameObject m_topright
    {
        get { return topright; }
        set
        {
            if (topright != value)
            {
                topright = value;
                hasChanged = true;
            }
        }
    }
    public GameObject m_topleft
    {
        get { return topleft; }
        set
        {
            if (topleft != value)
            {
                topleft = value;
                hasChanged = true;
            }
        }
    }

    public GameObject m_midright
    {
        get { return midright; }
        set
        {
            if (midright != value)
            {
                midright = value;
                hasChanged = true;
            }
        }
    }
    public GameObject m_midleft
    {
        get { return midleft; }
        set
        {
            if (midleft != value)
            {
                midleft = value;
                hasChanged = true;
            }
        }
    }

    public GameObject m_buttomright
    {
        get { return buttomright; }
        set
        {
            if (buttomright != value)
            {
                buttomright = value;
                hasChanged = true;
            }
        }
    }
    public GameObject m_buttomleft
    {
        get { return buttomleft; }
        set
        {
            if (buttomleft != value)
            {
                buttomleft = value;
                hasChanged = true;
            }
        }
    }


    /// <summary>
    /// Screen size in pixels, read fresh on each call.
    /// </summary>
    public static int ScreenHeight
    {
        get { return Screen.height; }
    }
    public static int ScreenWidth
    {
        get { return Screen.width; }
    }


    public float m_currentW
    {
        get { return currentW; }
        set
        {
            if (currentW != value)
            {
            }
        }
    }
    public float m_currentH
    {
        get { return currentH; }
        set { if (currentH != value) { } }
    }
    /// <summary>
    /// The smaller of the two screen-to-design ratios. It stays 1 until UpdateWHS sees a screen
    /// that differs from 1024x768.
    /// </summary>
    public float m_scale
    {
        get { return scale; }
    }

    #endregion

    #region function
    void Awake()
    {
    }

    /// <summary>
    /// The design resolution that all ratios are measured against.
    /// </summary>
    private float baseW = 1024f, baseH = 768f;
    [SerializeField]
    [HideInInspector]
    float currentW = 1024;
    float currentH = 768;
    /// <summary>
    /// x and y are the width and height ratios; min and max are the smaller and larger of them. All
    /// start at 1.
    /// </summary>
    float scale = 1;
    float x = 1;
    float y = 1;
    float min = 1;
    float max = 1;

    /// <summary>
    /// Example at 1280x720: x = 1.25 and y = 0.9375. A child at (100, 100) moves to (125, 93.75)
    /// and its scale is multiplied by 0.9375. A child named Background gets 1.25 instead, so it
    /// covers both axes while other content keeps its aspect ratio.
    /// </summary>
    void MoveAndSacle()
    {
        // Only direct children are handled; grandchildren follow through their parents.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;

            go.transform.localPosition = new Vector3(go.transform.localPosition.x * x, go.transform.localPosition.y * y, go.transform.localPosition.z);

            if (go.name == "Background")
            {
                go.transform.localScale *= max;
            }
            else
            {
                go.transform.localScale *= scale;
            }

        }
    }

    /// <summary>
    /// Chooses the anchor set for the current style. MoveGameobject skips any anchor that is not
    /// assigned.
    /// </summary>
    void MoveToPoint()
    {
        if (style == eStyle.h3)
        {
            LayOutH3();
        }
        else if (style == eStyle.v3)
        {
            LayOutV3();
        }
        else if (style == eStyle.p4)
        {
            LayOutP4();
        }
        else if (style == eStyle.p9)
        {
            LayOutP9();
        }
    }

    void Update()
    {
        // Both flags are cleared before the work, so each trigger gives exactly one pass.
        if (hasChanged || Adaptive)
        {
            hasChanged = false;
            Adaptive = false;

            //只在第一次时缩放
            if (!once)
            {
                // Scaling multiplies the current transforms, so running it twice would compound.
                // Once set, this flag is never reset, so later passes only reposition anchors.
                once = true;

                // screen size
                UpdateWHS();
                MoveAndSacle();
            }

            //双分辨率布置
            MoveToPoint();
        }

    }

    Bounds bounds;
    bool once = false;

    /// <summary>
    /// The nine anchor spots, named to match the fields they go with.
    /// </summary>
    public enum ePvoit
    {
        topleft, topcenter, topright, midleft, midcenter, midright, buttomleft, buttomcenter, buttomright
    }

    public enum eStyle
    {
        h3, v3, p4, p9
    }

    /// <summary>
    /// Reads the children's bounds before any scaling, stores the screen size in v4 and works out
    /// the ratios. Returns true only when the ratios were computed.
    /// </summary>
    public bool UpdateWHS()
    {
        bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);


        UIPanel p = gameObject.GetComponent<UIPanel>();
        v4 = new Vector4(bounds.center.x, bounds.center.y, ScreenWidth, ScreenHeight);

        currentH = ScreenHeight;
        currentW = ScreenWidth;

        // If the screen matches the design size exactly, the ratios keep their earlier values,
        // which are 1 on the first call.
        if (currentH != baseH || currentW != baseW)
        {
            x = currentW / baseW;
            y = currentH / baseH;
            min = (x > y) ? y : x;
            max = (x > y) ? x : y;

            //两个量纲分辨率不同时 全屏显示。
            scale = 1f;
            scale = min;
            return true;
        }

        return false;
    }

    private void LayOutH3()
    {
        MoveGameobject(topcenter, ePvoit.topcenter);
        MoveGameobject(midcenter, ePvoit.midcenter);
        MoveGameobject(buttomcenter, ePvoit.buttomcenter);
    }
    private void LayOutV3()
    {
        MoveGameobject(midleft, ePvoit.midleft);
        MoveGameobject(midcenter, ePvoit.midcenter);
        MoveGameobject(midright, ePvoit.midright);
    }
    private void LayOutP4()
    {
        MoveGameobject(topleft, ePvoit.topleft);
        MoveGameobject(topright, ePvoit.topright);
        MoveGameobject(buttomleft, ePvoit.buttomleft);
        MoveGameobject(buttomright, ePvoit.buttomright);
    }
    private void LayOutP9()
    {

        MoveGameobject(topleft, ePvoit.topleft);
        MoveGameobject(topcenter, ePvoit.topcenter);
        MoveGameobject(topright, ePvoit.topright);

        MoveGameobject(midleft, ePvoit.midleft);
        MoveGameobject(midcenter, ePvoit.midcenter);
        MoveGameobject(midright, ePvoit.midright);

        MoveGameobject(buttomleft, ePvoit.buttomleft);
        MoveGameobject(buttomcenter, ePvoit.buttomcenter);
        MoveGameobject(buttomright, ePvoit.buttomright);
    }

    void SclaeGameobject(GameObject go, float scale)
    {
    }

    /// <summary>
    /// Puts an anchor so that its scaled bounds touch the matching screen edge. The formulas treat
    /// the parent's origin as the screen center, so an edge lies at half of (screen size minus
    /// object size).
    /// </summary>
    void MoveGameobject(GameObject go, ePvoit pvoit)
    {

        if (go != null)
        {
            // Bounds are taken in the object's own space, and their size and center are multiplied
            // by scale below.
            Bounds size = NGUIMath.CalculateRelativeWidgetBounds(go.transform);

            size.size *= scale;
            size.center *= scale;

            switch (pvoit)
            {
                //  left 靠左 --- right 靠右
                case ePvoit.topright:
                    // Example: screen width 1280 and a scaled object 200 wide give x =
                    // (1280-200)/2 = 540. The left cases mirror this to -540; center cases use 0.
                    go.transform.localPosition = new Vector3((v4.z - size.size.x) / 2, (v4.w - size.size.y) / 2, go.transform.localPosition.z);
                    break;
                case ePvoit.topcenter:
                    go.transform.localPosition = new Vector3(0, (v4.w - size.size.y) / 2, go.transform.localPosition.z);
                    break;
                case ePvoit.topleft:
                    go.transform.localPosition = new Vector3((size.size.x - v4.z) / 2, (v4.w - size.size.y) / 2, go.transform.localPosition.z);
                    break;

                case ePvoit.midright:
                    go.transform.localPosition = new Vector3((v4.z - size.size.x) / 2, 0, go.transform.localPosition.z);
                    break;
                case ePvoit.midcenter:
                    go.transform.localPosition = new Vector3(0, 0, go.transform.localPosition.z);
                    break;
                case ePvoit.midleft:
                    go.transform.localPosition = new Vector3((size.size.x - v4.z) / 2, 0, go.transform.localPosition.z);
                    break;

                case ePvoit.buttomright:
                    go.transform.localPosition = new Vector3((v4.z - size.size.x) / 2, (size.size.y - v4.w) / 2, go.transform.localPosition.z);
                    break;
                case ePvoit.buttomcenter:
                    go.transform.localPosition = new Vector3(0, (size.size.y - v4.w) / 2, go.transform.localPosition.z);
                    break;
                case ePvoit.buttomleft:
                    go.transform.localPosition = new Vector3((size.size.x - v4.z) / 2, (size.size.y - v4.w) / 2, go.transform.localPosition.z);
                    break;
                default:
                    return;
            }


            // Subtracting the bounds center lines up the visible content, not the pivot, with the
            // edge. z stays as it was.
            go.transform.localPosition -= new Vector3(size.center.x, size.center.y, 0);
        }
    }

    #endregion
}
