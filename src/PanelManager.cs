// The game's panel manager: loads panels from Resources (Config.PanelPath), keeps them, shows one at a time and remembers the way back (PanelHistory).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    private static PanelManager instance;

    /// <summary>The UI object the panels are created under.</summary>
    public GameObject baseWindow;
    public UICamera uicamera;

    private readonly Dictionary<string, BasePanel> panels = new Dictionary<string, BasePanel>();
    /// <summary>The panels to go back to, the last one last.</summary>
    public List<string> PanelHistory = new List<string>();
    private BasePanel currentPanel;
    private string currentName;

    public static PanelManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public BasePanel GetPanel(string name)
    {
        BasePanel panel;
        if (name != null && panels.TryGetValue(name, out panel) && panel != null) return panel;
        return null;
    }

    public BasePanel GetCurrentPanel()
    {
        return currentPanel;
    }

    /// <summary>Loads the panel's prefab and creates it under the UI root (once), then runs its Init.</summary>
    public IEnumerator CreatePanel(string name, bool isShow = false)
    {
        BasePanel panel = GetPanel(name);
        if (panel == null)
        {
            GameObject prefab = Resources.Load(Config.PanelPath + name) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("PanelManager: no panel " + name);
                yield break;
            }
            GameObject parent = baseWindow != null ? baseWindow : gameObject;
            GameObject go = NGUITools.AddChild(parent, prefab);
            go.name = name;
            panel = go.GetComponent<BasePanel>();
            if (panel == null)
            {
                Debug.LogError("PanelManager: " + name + " has no BasePanel");
                yield break;
            }
            panels[name] = panel;
            yield return StartCoroutine(panel.Init());
            yield return null;   // the new panel's Start runs, as before the next frame in Unity
            panel.gameObject.SetActive(isShow || panel == currentPanel);   // a ShowPanel meanwhile keeps it shown
        }
        else if (isShow) panel.gameObject.SetActive(true);
    }

    /// <summary>Shows the panel; isSaveHistory keeps the current one for ShowPreviousWindow, isKeepCurrent leaves it visible below.</summary>
    public void ShowPanel(string name, bool isSaveHistory = false, bool isKeepCurrent = false)
    {
        StartCoroutine(ShowPanelCoroutine(name, isSaveHistory, isKeepCurrent));
    }

    public IEnumerator ShowPanelCoroutine(string name, bool isSaveHistory = false, bool isKeepCurrent = false)
    {
        yield return StartCoroutine(CreatePanel(name, false));
        BasePanel panel = GetPanel(name);
        if (panel == null) yield break;
        if (currentPanel != null && currentPanel != panel)
        {
            if (isSaveHistory && currentName != null)
            {
                PanelHistory.Remove(currentName);
                PanelHistory.Add(currentName);
            }
            if (!isKeepCurrent) currentPanel.Hide();
        }
        PanelHistory.Remove(name);
        currentPanel = panel;
        currentName = name;
        panel.gameObject.SetActive(true);
        yield return StartCoroutine(panel.Show());
        if (panel == currentPanel && panel.gameObject.activeSelf) panel.Refresh();
    }

    /// <summary>Goes back to the last panel kept in the PanelHistory, or to the main city's PlayerPanel (once made) when none is kept.</summary>
    public void ShowPreviousWindow()
    {
        if (PanelHistory.Count == 0 && GetPanel(Config.PlayerPanel) != null) PanelHistory.Add(Config.PlayerPanel);
        if (PanelHistory.Count == 0) return;
        string name = PanelHistory[PanelHistory.Count - 1];
        PanelHistory.RemoveAt(PanelHistory.Count - 1);
        ShowPanel(name, false, false);
    }

    public void ClearPanelHistory()
    {
        PanelHistory.Clear();
    }

    /// <summary>Puts a panel on the way back.</summary>
    public void PushPanel(string name)
    {
        PanelHistory.Remove(name);
        PanelHistory.Add(name);
    }

    public void RefrushCurrentPanel()
    {
        if (currentPanel != null && currentPanel.gameObject.activeInHierarchy) currentPanel.Refresh();
    }

    public void RefrushPanel(string name)
    {
        BasePanel panel = GetPanel(name);
        if (panel != null && panel.gameObject.activeInHierarchy) panel.Refresh();
    }

    /// <summary>Refreshes the player's title bar (level, resources).</summary>
    public void RefrushTitlePanel()
    {
        if (PlayerTitle.IsHave()) PlayerTitle.GetInstance().Refresh();
    }

    /// <summary>Destroys the created panels (with isAll false the current one stays) and forgets the PanelHistory.</summary>
    public IEnumerator ClearAndUnLoad(bool isAll = true)
    {
        foreach (KeyValuePair<string, BasePanel> kv in new List<KeyValuePair<string, BasePanel>>(panels))
        {
            if (!isAll && kv.Value == currentPanel) continue;
            panels.Remove(kv.Key);
            if (kv.Value != null) Destroy(kv.Value.gameObject);
        }
        if (isAll)
        {
            currentPanel = null;
            currentName = null;
        }
        PanelHistory.Clear();
        yield return null;
    }

    /// <summary>A new player logged in: the panels start again with the NoticePanel, which loads the main city.</summary>
    public void OnLogin()
    {
        PanelHistory.Clear();
        ShowPanel(Config.NoticePanel, false, false);
    }
}
