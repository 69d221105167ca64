/*
 * One node of the institute research tree. SetItemValue stores a ProjectData and redraws the node:
 * name, level, tint, research button, waiting label and one connector-line widget chosen from the
 * project's tree entry. While research time remains, Update rewrites the countdown each frame
 * until it reaches zero. OnShowDetail stores the project as the controller's selection and asks
 * the open InstitutePanel to show its details.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectItem : MonoBehaviour,IItemValue
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labTime;
    
    public GameObject researchButtonObj;


    public UILabel labWaiting;
    public GameObject border;

    public UITexture texture;

    public InstituteLineItem oneLine1;
    public InstituteLineItem oneLine2;
    public InstituteLineItem twoLines;
    public InstituteLineItem threeLines;




    private ProjectData projectData;

    private ProjectItemGroup projectItemGroup;

    /// <summary>
    /// Raised by Refresh when time remains and cleared by Update at zero, so the countdown stops
    /// writing until the next Refresh.
    /// </summary>
    private bool flag = false;//为了实时更新研究时间


   private InstituteController instituteController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
        }

    }
    // Update is called once per frame
    void Update ()
    {
        if (flag && projectData != null && projectData.isResearching)
        {
            // The cast truncates, so 0.9 seconds left counts as zero; the label is then blanked
            // and updates stop.
            if ((int)projectData.surplusSecond.currentTime <= 0)
            {
                flag = false;
                labTime.text = string.Empty;
                return;
            }

            labTime.gameObject.SetActive(true);
            labTime.text = TimeManager.TimeToString((int)projectData.surplusSecond.currentTime);
        }
    }
    public void SetItemValue(System.Object item)
    {
        projectData = (ProjectData)item;
        Refresh();
    }
    public System.Object GetItemValue()
    {
        return projectData;
    }
    public void Refresh()
    {
        // With no data or no projectInfo nothing is touched, and the previous display stays.
        if (null != projectData && null != projectData.projectInfo)
        {

            if ((int)projectData.surplusSecond.currentTime > 0)
            {
                flag = true;
            }


            // The border starts hidden and is turned back on only for researching or waiting
            // projects.
            border.SetActive(false);
            icon.SetIcon<ProjectInfo>(projectData.projectInfo);
            labName.text = projectData.projectInfo.name;

            if (projectData.projectInfo.lv > 1)
            {
                labLevel.text = "Lv." + projectData.projectInfo.lv.ToString();
            }
            else
            {
                labLevel.text = string.Empty;
            }

            // The tint is reset to white on each refresh so a grey tint from an earlier state does
            // not stick.
            texture.color = new Color(1f, 1f, 1f);

            if (projectData.isResearching || projectData.isWaiting)
            {
                researchButtonObj.SetActive(false);
                border.SetActive(true);
            }
            else
            {
                // The research button shows only when research is allowed, resources are enough
                // and the institute is idle.
                if (projectData.IsResearchAllowed)
                {
                    if (projectData.IsResourceEnough
                        && instituteController.IsIdle)
                    {
                        researchButtonObj.SetActive(true);
                    }
                    else
                    {
                        researchButtonObj.SetActive(false);
                    }
                }
                else
                {
                    // Not allowed at max level shows MAX; not allowed below max greys the texture
                    // instead.
                    if (projectData.isMaxLevel)
                    {
                        researchButtonObj.SetActive(false);
                        labLevel.text = "MAX";
                    }
                    else
                    {
                        texture.color = Config.GetColorOfGray();
                        researchButtonObj.SetActive(false);
                    }

                    
                }
            }

            // Timer text is cleared for anything not researching; Update fills it while research
            // runs.
            if (projectData.isResearching)
            {
                researchButtonObj.SetActive(false);
            }
            else
            {
                labTime.text = string.Empty;
            }

            if (projectData.isWaiting)
            {
                labWaiting.gameObject.SetActive(true);
            }
            else
            {
                labWaiting.gameObject.SetActive(false);
            }

            // Line choice: type 1 uses threeLines; a project with several next types uses
            // twoLines; with one next type it uses oneLine2 if that next project has several
            // parents and oneLine1 otherwise; with no next types no line shows.
            ProjectTreeInfo projectTreeInfo = InstitutePool.GetProjectTreeInfo(projectData.projectInfo.type);

            // All four line widgets are hidden first, so only the chosen one stays visible after
            // the data changes.
            oneLine1.gameObject.SetActive(false);
            oneLine2.gameObject.SetActive(false);
            twoLines.gameObject.SetActive(false);
            threeLines.gameObject.SetActive(false);

            if (projectData.projectInfo.type == 1)
            {
                threeLines.gameObject.SetActive(true);
                threeLines.Refresh(projectData.projectInfo);
            }
            else if (projectTreeInfo.GetNextProjectTypeList().Count > 1)
            {
                twoLines.gameObject.SetActive(true);
                twoLines.Refresh(projectData.projectInfo);
            }
            else if (projectTreeInfo.GetNextProjectTypeList().Count == 1)
            {
                List<byte> parentTypeList = instituteController.GetParentTypeList(projectTreeInfo.GetNextProjectTypeList()[0]);

                if (parentTypeList.Count > 1)
                {
                    oneLine2.gameObject.SetActive(true);
                    oneLine2.Refresh(projectData.projectInfo);
                }
                else
                {
                    oneLine1.gameObject.SetActive(true);
                    oneLine1.Refresh(projectData.projectInfo);
                }
            }
            
        }
    
    }
 
    public void OnShowDetail()
    {   
        // The selection is set before the panel call so the detail view reads this project; if no
        // InstitutePanel is returned, only the selection changes.
        instituteController.selectProjectData = projectData;
        InstitutePanel panel = PanelManager.GetInstance().GetPanel(Config.InstitutePanel) as InstitutePanel;
        if (panel != null)
        {
            panel.OnShowProjectDetail();
        }
        
    }

}
