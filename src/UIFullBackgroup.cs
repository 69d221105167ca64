/*
 * On enable, resizes this object's UIWidget to the full screen in UI-root units, on each axis its
 * flag allows. The UIRoot comes from GameManager.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIFullBackgroup : MonoBehaviour
{
    public bool IsFullWidth = true;
    public bool IsFullHeight = true;

    void OnEnable()
    {
        UIRoot root = GameManager.GetInstance().uiRoot;
        if (root != null)
        {
            // This turns pixels into root units, so the height always works out to activeHeight.
            // Example: activeHeight 640 on a 1280x720 screen gives a ratio of 0.889, a width of
            // 1138 and a height of 640.
            float rootRatio = (float)root.activeHeight / Screen.height;
            int height = Mathf.CeilToInt(Screen.height * rootRatio);
            int widht = Mathf.CeilToInt(Screen.width * rootRatio);

            // A UIWidget is needed on this same object. The flags only pick which axes are
            // written.
            UIWidget widget = this.GetComponent<UIWidget>();
            if (IsFullWidth)
            {
                // The 2 extra units make the widget slightly larger than the computed screen size.
                widget.width = widht + 2;
            }
            if (IsFullHeight)
            {
                widget.height = height + 2;
            }
        }
    }
}
