using UnityEngine;

/// <summary>
/// Sizes this object's UIWidget to fill the screen, in the UI root's units, each time the object is
/// enabled.
/// </summary>
public class FullBackground : MonoBehaviour 
{
    public UIRoot root;
    public bool IsFullWidth = true;
    public bool IsFullHeight = true;

    void OnEnable()
    {
        if (root != null)
        {
            // Example: activeHeight 640 on a 1280x720 screen gives 0.889, so the widget becomes
            // 1140 by 642, including the 2-unit margin.
            float dynamicPixelsPerUnit = (float)root.activeHeight / Screen.height;
            int height = Mathf.CeilToInt(Screen.height * dynamicPixelsPerUnit);
            int width = Mathf.CeilToInt(Screen.width * dynamicPixelsPerUnit);

            UIWidget widge = GetComponent<UIWidget>();

            if (IsFullWidth)
            {
                widge.width = width + 2;
            }

            if (IsFullHeight)
            {
                widge.height = height + 2;
            }
        }
    }
}
