/*
 * Detail pane for the project held in InstituteController.selectProjectData. Refresh fills name,
 * level, descriptions, main-base and prestige requirements and up to two parent-project
 * requirements, builds cost rows through a pooled list, and picks a button state: none at max
 * level, finish while researching, cancel while waiting, else light or dark research. Update
 * counts down the remaining time and the diamond cost to finish. Button handlers forward to the
 * controller to research, cancel or complete. Init sets up the cost row pool that Refresh fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectItemDetails : MonoBehaviour
{

    public UIIcon icon;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labDescribe;

    public UILabel labNeedMainBaseLv;
    public UILabel labNowMainBaseLv;

    public UILabel labNeedPrestige;
    public UILabel labNowPrestige;


    public UILabel labNeedTime;
    
    public UILabel labNextDescribe;

    public GameObject allowMainBase;
    public GameObject unallowMainBase;
    public GameObject allowPrestige;
    public GameObject unallowPrestige;

    public GameObject lightButton;
    public GameObject darkButton;
    public GameObject finishButton;
    public GameObject cancelButton;

    public GameObject Label_Time;
    public UILabel labTip;
    public UIGrid currencyGrid;
    public GameObject tipObj;
   public UILabel SpeedUpFontLabel;


    public UILabel labParentPro1;
    public UILabel labNeedPro1Lv;
    public UILabel labNowPro1Lv;

    public UILabel labParentPro2;
    public UILabel labNeedPro2Lv;
    public UILabel labNowPro2Lv;


    public GameObject allowPro1;
    public GameObject unallowPro1;

    public GameObject allowPro2;
    public GameObject unallowPro2;

    public Transform resourceTrans;


    

    public UITexture texture;

    /// <summary>
    /// Raised by Refresh when time remains and dropped by Update at zero; Update also checks
    /// isResearching, so the countdown runs only for a project in research.
    /// </summary>
    private bool flag = false;//为了实时更新研究时间

    private UIItemListPool currencyListPool = new UIItemListPool();

    public void Init()
    {
        // The cost rows use ResearchCostItem entries parented under the currency grid object.
        currencyListPool.Init(Config.ResearchCostItem, 5,currencyGrid.gameObject);
    }

    private InstituteController instituteController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
		}
	}

    private ConstructionController buildingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        }
    }
    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }

    }
    // Update is called once per frame
    void Update ()
    {
        // The selection is read each frame, so the countdown follows whichever project is selected
        // now; once flag is set the selection is dereferenced without a null check.
        if (flag && instituteController.selectProjectData.isResearching)
        {
            
            if ((int)instituteController.selectProjectData.surplusSecond.currentTime > 0)
            {
                labNeedTime.text = TimeManager.TimeToString((int)instituteController.selectProjectData.surplusSecond.currentTime);
                // The diamond cost to finish is recomputed from the remaining seconds every frame
                // and truncated to int.
                int money = (int)(currencyController.CostNeedDiamond(instituteController.selectProjectData.surplusSecond.currentTime));
                labTip.text = money.ToString();
                // The speed-up label may be unassigned; the Unity object check skips it in that
                // case.
                if (SpeedUpFontLabel)
                {
                    // When the cost is zero or less, config string 110 is put in front of the
                    // usual caption.
                    if (money <= 0)
                    {
                        SpeedUpFontLabel.text = Config.ConfigString[110] + Config.ConfigString[704];
                    }
                    else
                    {
                        SpeedUpFontLabel.text = Config.ConfigString[704];
                    }
                }
            }
            else
            {
                flag = false;
            }

        }
    }
    public void Refresh()
	{
        // Everything is drawn from the controller's current selection, which
        // ProjectItem.OnShowDetail sets.
        ProjectData projectData = instituteController.selectProjectData;
        Debug.Log("instituteController.selectProjectData: " + instituteController.selectProjectData);

        // The tint is reset before the null check, so even with no data the texture returns to
        // white.
        texture.color = new Color(1f, 1f, 1f);
        if (null != projectData && null != projectData.projectInfo)
        {

            if ((int)projectData.surplusSecond.currentTime > 0)
            {
                flag = true;
            }
            icon.SetIcon<ProjectInfo>(projectData.projectInfo);
            labName.text = projectData.projectInfo.name;
            labLevel.text = "LV." + projectData.projectInfo.lv.ToString();
            labDescribe.text = projectData.projectInfo.describe;

            // If nextLevelId finds a project, its description shows in red; if it finds nothing,
            // config string 608 shows in yellow.
            ProjectInfo nextProjectInfo = InstitutePool.GetProjectInfoById(projectData.projectInfo.nextLevelId);

            if (nextProjectInfo != null)
            {
                labNextDescribe.text = "[ff0000]" + Config.ConfigString[607] + nextProjectInfo.describe;
            }
            else
            {
                labNextDescribe.text = "[ffff00]" + Config.ConfigString[608];
            }

            // Building 1's level is taken as the main-base level and compared with the project's
            // mainBaseLv.
            int mainBaseLv = buildingController.GetBuilding(1).GetBuildingInfo().level;

           
            labNeedMainBaseLv.text = "LV." + projectData.projectInfo.mainBaseLv.ToString();
            labNowMainBaseLv.text = "LV." + mainBaseLv.ToString();


            labNeedPrestige.text = GameManager.GetInstance().GetPlayer().ToChineseK(projectData.projectInfo.needPrestige);
            labNowPrestige.text = GameManager.GetInstance().GetPlayer().ToChineseK(GameManager.GetInstance().GetPlayer().prestige);

            // Each requirement toggles its allow and unallow objects as a pair, so only one of the
            // two shows.
            if (mainBaseLv >= projectData.projectInfo.mainBaseLv)
            {
                allowMainBase.SetActive(true);
                unallowMainBase.SetActive(false);
            }
            else
            {
                unallowMainBase.SetActive(true);
                allowMainBase.SetActive(false);
            }

            int nowPrestige = GameManager.GetInstance().GetPlayer().prestige;
            if (nowPrestige >= projectData.projectInfo.needPrestige)
            {
                allowPrestige.SetActive(true);
                unallowPrestige.SetActive(false);
            }
            else
            {
                unallowPrestige.SetActive(true);
                allowPrestige.SetActive(false);
            }

            // Parent rows are cleared and both markers hidden first, so a project with fewer
            // parents leaves no stale entries.
            labParentPro1.text = string.Empty;
            labNeedPro1Lv.text = string.Empty;
            labNowPro1Lv.text = string.Empty;

            labParentPro2.text = string.Empty;
            labNeedPro2Lv.text = string.Empty;
            labNowPro2Lv.text = string.Empty;

            allowPro1.SetActive(false);
            unallowPro1.SetActive(false);

            allowPro2.SetActive(false);
            unallowPro2.SetActive(false);



            List<byte> parentTypeList = instituteController.GetParentTypeList(projectData.projectInfo.type);

            // Only the first two parents are shown; any further entries in the list are ignored.
            for (int i = 0; i < parentTypeList.Count;i++)
            {

                if (i == 0)
                {
                    ProjectData tempProjectData = instituteController.GetProjectDataType(parentTypeList[i]);
                    ProjectTreeInfo projectTreeInfo = InstitutePool.GetProjectTreeInfo(parentTypeList[i]);

                    labParentPro1.text = tempProjectData.projectInfo.name;
                    // GetLv expects this project's type to appear in the parent's next-type list
                    // and returns the level required at that position.
                    labNeedPro1Lv.text = "LV." + projectTreeInfo.GetLv(projectData.projectInfo.type).ToString();
                    labNowPro1Lv.text = "LV." + tempProjectData.projectInfo.lv.ToString();


                   

                    // Example: a parent at lv 3 with a required lv 5 shows unallowPro1; at lv 5 it
                    // shows allowPro1.
                    if (tempProjectData.projectInfo.lv >= projectTreeInfo.GetLv(projectData.projectInfo.type))
                    {
                        allowPro1.SetActive(true);
                    }
                    else
                    {
                        unallowPro1.SetActive(true);
                    }
                }
                else if(i == 1)
                {
                    ProjectData tempProjectData = instituteController.GetProjectDataType(parentTypeList[i]);
                    ProjectTreeInfo projectTreeInfo = InstitutePool.GetProjectTreeInfo(parentTypeList[i]);

                    labParentPro2.text = tempProjectData.projectInfo.name;
                    labNeedPro2Lv.text = "LV." + projectTreeInfo.GetLv(projectData.projectInfo.type).ToString();
                    labNowPro2Lv.text = "LV." + tempProjectData.projectInfo.lv.ToString();

                    if (tempProjectData.projectInfo.lv >= projectTreeInfo.GetLv(projectData.projectInfo.type))
                    {
                        allowPro2.SetActive(true);
                    }
                    else
                    {
                        unallowPro2.SetActive(true);
                    }
                }
            }


            // The resource block sits lower, at y -218, when two or more parents fill both rows,
            // and at y -178 otherwise.
            Vector3 tempPos = resourceTrans.localPosition;
            if (parentTypeList.Count > 1)
            {
                tempPos.y = -218f;
            }

            else
            {
                tempPos.y = -178f;
            }
            resourceTrans.localPosition = tempPos;
            // Shows the full upgrade time; while researching, Update overwrites it with the
            // remaining time.
            labNeedTime.text = TimeManager.TimeToString(projectData.projectInfo.upLevelNeedTime);

           
            //==================================材料部分

            //资源列表
            List<byte> currencyTypeIdList = projectData.projectInfo.GetNeedCurrencyTypeIdList();
            List<int> numList = projectData.projectInfo.GetNeedCurrencyNumList();


            
            List<ResearchCostInfo> list = new List<ResearchCostInfo>();
            // Each cost row pairs the currency type with the needed amount at the same index and
            // the player's current amount; numList must be at least as long as the type list.
            for (int i = 0; i < currencyTypeIdList.Count; i++)
            {
                ResearchCostInfo val = new ResearchCostInfo();
                val.currencyType = currencyTypeIdList[i];
                val.needCurrencyNum = numList[i];
                val.nowCurrencyNum = GameManager.GetInstance().GetPlayer().GetCurrentCurrencyNum(currencyTypeIdList[i]);

                list.Add(val);
            }

            // SetItemValue is named as the method that receives each ResearchCostInfo on its row.
            currencyListPool.Refresh(list, "SetItemValue", string.Empty);


            // Max level is checked first, so a max-level project shows no action button even if
            // another flag is set.
            if (projectData.isMaxLevel)
            {
                finishButton.SetActive(false);
                cancelButton.SetActive(false);
                lightButton.SetActive(false);
                darkButton.SetActive(false);
                Label_Time.SetActive(true);
            }
            else if (projectData.isResearching)
            {
                finishButton.SetActive(true);
                cancelButton.SetActive(false);
                lightButton.SetActive(false);
                darkButton.SetActive(false);
                Label_Time.SetActive(true);
            }
            else if (projectData.isWaiting)
            {
                finishButton.SetActive(false);
                cancelButton.SetActive(true);
                lightButton.SetActive(false);
                darkButton.SetActive(false);
                Label_Time.SetActive(false);
            }
            else
            {
                finishButton.SetActive(false);
                cancelButton.SetActive(false);
                Label_Time.SetActive(true);
                // If research is allowed, the light button shows; if not, the dark button shows
                // and the texture turns grey.
                if (projectData.IsResearchAllowed)
                { 
                    lightButton.SetActive(true);
                    darkButton.SetActive(false);
                }
                else
                {
                    darkButton.SetActive(true);
                    lightButton.SetActive(false);
                    if (!projectData.isMaxLevel)
                    {
                        texture.color = Config.GetColorOfGray();
                    }
                }
            }
        }
	}

    public void OnResearch()
    {
        // Research starts directly only when UseAllCurrency returns true; the call also receives
        // this object and the ResearchProjectByDim method name.
        if (instituteController.selectProjectData != null && instituteController.selectProjectData.IsResearchAllowed)
        {
            if (currencyController.UseAllCurrency(instituteController.selectProjectData.projectInfo.GetCurrencyList(), this.gameObject, "ResearchProjectByDim"))
            {
                ResearchProject();
            }
        }
    }

    public void OnCancelResearch()
    {
        // Cancelling also hides the tip that OnShowTip opened.
        instituteController.ApplyCancelResearch();
        OnCloseTip();
    }

    public void ResearchProject()
    {
        // Passes 0 as the second argument, where ResearchProjectByDim passes 1; otherwise the two
        // calls are the same.
        instituteController.ApplyResearchProject(instituteController.selectProjectData.projectInfo.type, 0);
    }


    public void ResearchProjectByDim()
    {
        instituteController.ApplyResearchProject(instituteController.selectProjectData.projectInfo.type,1);
    }



    /// <summary>
    /// Only hides the pane; the controller's selection is left unchanged.
    /// </summary>
    public void OnCloseDetail()
    {
        gameObject.SetActive(false);
    }

    public void OnFinishResearch()
    {

        // The tip gets the remaining time, this object, the CompleteResearch callback name and a
        // string built as 4$ plus type, a dash and level, e.g. type 7 at lv 2 gives 4$7-2.
        TipManager.GetInstance().ShowTimeToDimTip(instituteController.selectProjectData.surplusSecond, gameObject, "CompleteResearch", "4$" + instituteController.selectProjectData.projectInfo.type + "-" + instituteController.selectProjectData.projectInfo.lv);
    }

    public void CompleteResearch()
    {
        // Callback named in OnFinishResearch; it acts on whichever project is selected when it
        // runs.
        instituteController.ApplyCompleteResearch(instituteController.selectProjectData.projectInfo.type, true);

    }

    public void OnShowTip()
    {
        tipObj.SetActive(true);
    }

    public void OnCloseTip()
    {
        tipObj.SetActive(false);
    }
}
