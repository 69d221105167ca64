/*
 * Lays out the institute tree. Refresh walks the controller's project list, reusing existing
 * ProjectItem nodes by index and creating the rest from itemPrefab at each type's position. Init
 * must run first to load the prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectItemGroup : MonoBehaviour
{
    public UIGrid grid;

    public ProjectItemDetails projectItemDetails;

    private UIItemListPool itemListPool = new UIItemListPool();
    public GameObject itemPrefab;
    private List<ProjectItem> itemList = new List<ProjectItem>();

    public void Init()
    {
        itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ProjectItem) as GameObject;
    }
    private InstituteController instituteController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
		}
		
	}
    public void Refresh()
	{

        List<ProjectData> list = instituteController.GetAllProjectList();



        for (int i = 0; i < list.Count; i++)
        {
            // Reused nodes keep the position set when they were created; only new nodes are placed
            // by type.
            if (i < itemList.Count)
            {
                itemList[i].SetItemValue(list[i]);
            }
            else
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
                item.name = item.name + i;

                item.transform.localPosition = instituteController.GetPositionByType(list[i].projectInfo.type);
                item.GetComponent<ProjectItem>().SetItemValue(list[i]);
                itemList.Add(item.GetComponent<ProjectItem>());

                if (i == 0)
                {
                    // The first created node is stored as the first guide button of the
                    // InstitutePanel.
                    InstitutePanel.GetInstance().GuideBtn_list[0] = item;
                }
                
            }
        }
	}
}
