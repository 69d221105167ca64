/*
 * Sets a UILabel's text, logging an error instead of throwing when the label is null. Also
 * refreshes a named panel only when it exists and its object is active.
 */
using UnityEngine;

public class RabitFun
{
    public static void InitLabel(UILabel label, string str)
    {
        if (label != null)
        {
            label.text = str;
        }
        else
        {
            Debug.LogError("label is empty");
        }
    }

    public static void RefreshActivePanel(string panelname)
    {
        BasePanel panel = PanelManager.GetInstance().GetPanel(panelname);
        if (panel != null && panel.gameObject.activeSelf)
        {
            panel.Refresh();
        }
    }
}
