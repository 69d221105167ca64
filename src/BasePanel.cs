// The base of the game's panels: PanelManager creates it (Init), shows it (Show, Refresh) and hides it.
using System.Collections;
using UnityEngine;

public class BasePanel : MonoBehaviour
{
    /// <summary>The size of the UI the panels are laid out for (UI root units).</summary>
    public const int DesignWidth = 960;
    public const int DesignHeight = 640;

    /// <summary>The panel's buttons the guide points at, by step.</summary>
    public GameObject[] GuideBtn_list = new GameObject[32];

    /// <summary>UI root units per screen pixel.</summary>
    public static float GetUIRootScale()
    {
        UIRoot root = GameManager.GetInstance() != null ? GameManager.GetInstance().uiRoot : null;
        return root != null ? (float)root.activeHeight / Screen.height : (float)DesignHeight / Screen.height;
    }

    /// <summary>How much wider than the design the screen is, in UI units.</summary>
    public static int AppendWidth
    {
        get { return Mathf.Max(0, (int)(Screen.width * GetUIRootScale()) - DesignWidth); }
    }

    public static int AppendHeight
    {
        get { return Mathf.Max(0, (int)(Screen.height * GetUIRootScale()) - DesignHeight); }
    }

    /// <summary>Runs once after the panel is created.</summary>
    public virtual IEnumerator Init()
    {
        yield break;
    }

    /// <summary>Runs each time the panel comes to the front.</summary>
    public virtual IEnumerator Show()
    {
        yield break;
    }

    /// <summary>Fills the widgets from the player's data.</summary>
    public virtual void Refresh()
    {
    }

    /// <summary>The back button: returns to the panel shown before.</summary>
    public virtual void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>Destroys every item under the grid.</summary>
    public static void DelAllItem(UIGrid grid)
    {
        if (grid == null) return;
        Transform t = grid.transform;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject child = t.GetChild(i).gameObject;
            child.transform.parent = null;
            Destroy(child);
        }
        grid.Reposition();
    }
}
