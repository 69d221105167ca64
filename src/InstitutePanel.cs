/*
 * Hosts the institute screen: a group of project items plus a detail view that starts hidden. Init
 * stores the panel in a static field, so GetInstance returns null until Init has run. Refresh
 * forwards to both child views, and IsShowDetailPanel reports whether the detail view is active.
 */
using System.Collections;
using UnityEngine;

public class InstitutePanel : BasePanel
{
	public ProjectItemGroup projectItemGroup;
	public ProjectItemDetails projectDetailDetail;

    private static InstitutePanel instance = null;
	
	public static InstitutePanel GetInstance()
	{
        return instance;
	}

    public override IEnumerator Init()
	{
        instance = this;
        projectDetailDetail.gameObject.SetActive(false);
        projectItemGroup.Init();
        projectDetailDetail.Init();
        yield break;
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        yield break;
    }

    public override void Refresh()
	{
		base.Refresh();
        projectItemGroup.Refresh();
        projectDetailDetail.Refresh();
	}

    public void OnShowProjectDetail()
    {
        projectDetailDetail.gameObject.SetActive(true);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnClosePanel()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public bool IsShowDetailPanel()
    {
        if (projectDetailDetail.gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }
}
