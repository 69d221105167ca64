/*
 * Adds an icon to the floating tip, passing any object straight to UIIcon.SetIcon.
 */
using UnityEngine;

public class FloatIconTip : FloatTip {

    public UIIcon icon;

    public void SetIcon(object obj)
    {
        icon.SetIcon(obj);
    }
}
