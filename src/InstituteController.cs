/// <summary>
/// 研究所控制器类
/// </summary>

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InstituteController : IHandler
{
    /// <summary>
    /// Holds the projects the server reported, plus any added when research completes. The bonus
    /// getters read only this list, so an unresearched project contributes nothing.
    /// </summary>
    private List<ProjectData> researchedProList = new List<ProjectData>();//已研究的项目列表
    /// <summary>
    /// Init builds one entry per row of the project type table. After a server sync, matching
    /// entries are the same objects as in researchedProList, so state set through either list shows
    /// in both.
    /// </summary>
    private List<ProjectData> allProjectList = new List<ProjectData>();//所有的研究项目列表
    /// <summary>
    /// Set by the research and completion replies, and read by ApplyCancelResearch and
    /// OnApplyCompleteResearchError, so it must hold a project before those run.
    /// </summary>
    public ProjectData selectProjectData;//当前工会选中的项目数据（用于连接服务端传递数据）
    /// <summary>
    /// Keyed by project type; Init and AddNodePosition fill it. Vector2 is a struct, so each stored
    /// position is a copy and the local can be reused after Add.
    /// </summary>
    private Dictionary<byte, Vector2> projectPositionDic = new Dictionary<byte, Vector2>();//项目类型-位置索引字典

    /// <summary>
    /// Maps a child type to its parent types in the order the layout walk reached them;
    /// InstituteLineItem treats index 0 as the first parent.
    /// </summary>
    private Dictionary<byte, List<byte>> parentTypeListDic = new Dictionary<byte, List<byte>>();//子节点-父节点索引字典

    //研究所树结构位置偏移索引
    private Vector2 rootNodePos = new Vector2(0f, 132f);
    /// <summary>
    /// Each tree level sits nodeHeight + nodeVerticalDis = 160 units below its parent; nodeWidth
    /// and nodeHorizontalDis set the sideways spread.
    /// </summary>
    private int nodeVerticalDis = 80;
    private int nodeHorizontalDis = 80;
    private int nodeHeight = 80;
    private int nodeWidth = 80;

    /// <summary>
    /// Becomes true when the first project list arrives from the server and is never reset; IsEnd
    /// reports it.
    /// </summary>
    private bool isInitFinish;

    /// <summary>
    /// True only when nothing is researching or waiting and at least one project can still level
    /// up.
    /// </summary>
    public bool IsIdle
    {
        get 
        {
            int doneCount = 0;
            foreach (ProjectData data in allProjectList)
            {
                if (data.isResearching || data.isWaiting)
                {
                    return false;
                }
                if (data.isMaxLevel)
                {
                    doneCount += 1;
                }
            }
            // If every project is at max level, nothing is left to start, so the result is false.
            // An empty list also gives 0 == 0 and returns false.
            if (doneCount == allProjectList.Count)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Must run once on a fresh instance: the root and first-level nodes are added with
    /// Dictionary.Add, which throws on an existing key.
    /// </summary>
    public void Init(Player oPlayer)
    { 
        //初始化所有项目列表
        Dictionary<byte, ProjectInfo> projectTable = InstitutePool.GetProjectTypeTable();
        foreach (byte infoId in projectTable.Keys)
        {
            // Each placeholder carries only the table entry's id; its state and timer stay at
            // their defaults until the server list replaces it.
            ProjectData projectData = new ProjectData();
            projectData.infoId = projectTable[infoId].id;
            allProjectList.Add(projectData);
        }

        //初始化所有树节点位置
        byte rootNodeType = 1;
        projectPositionDic.Add(rootNodeType, rootNodePos);
        ProjectTreeInfo info = InstitutePool.GetProjectTreeInfo(rootNodeType);
        Vector2 nodePos = Vector2.zero;
        ProjectData data = null;
        //递归遍历二叉树节点数据，为了便于分析数据，把可能存在的3节点类型独立出来处理
        switch (info.GetNextProjectTypeList().Count)
        {
            case 1:
                byte childKey1 = info.GetNextProjectTypeList()[0];
                // First-level nodes sit one level down at y = 132 - 80 - 80 = -28; the first child
                // goes to x = 0 - 80*3 - 80 = -320.
                nodePos.x = rootNodePos.x - (nodeWidth * 3) - nodeHorizontalDis;
                nodePos.y = rootNodePos.y - nodeHeight - nodeVerticalDis;
                projectPositionDic.Add(childKey1, nodePos);
                data = GetProjectDataType(childKey1);
                // A parent link is recorded only if some project of the child's type exists in
                // allProjectList.
                if (data != null)
                {
                    AddParentTypeToDic(childKey1, rootNodeType);
                }
                // AddNodePosition lays out the whole subtree below this child before the next
                // sibling is placed.
                AddNodePosition(childKey1, nodePos);
                break;
            case 2:
                childKey1 = info.GetNextProjectTypeList()[0];
                byte childKey2 = info.GetNextProjectTypeList()[1];
                nodePos.x = rootNodePos.x - (nodeWidth * 3) - nodeHorizontalDis;
                nodePos.y = rootNodePos.y - nodeHeight - nodeVerticalDis;
                projectPositionDic.Add(childKey1, nodePos);
                data = GetProjectDataType(childKey1);
                if (data != null)
                {
                    AddParentTypeToDic(childKey1, rootNodeType);
                }
                AddNodePosition(childKey1, nodePos);
                // With two children, the second sits straight below the root at x = 0.
                nodePos.x = rootNodePos.x;
                nodePos.y = rootNodePos.y - nodeHeight - nodeVerticalDis;
                projectPositionDic.Add(childKey2, nodePos);
                data = GetProjectDataType(childKey2);
                if (data != null)
                {
                    AddParentTypeToDic(childKey2, rootNodeType);
                }
                AddNodePosition(childKey2, nodePos);
                break;
            // Three children spread to x = -320, 0 and +320. Any other child count adds no nodes
            // below the root.
            case 3:
                childKey1 = info.GetNextProjectTypeList()[0];
                childKey2 = info.GetNextProjectTypeList()[1];
                byte childKey3 = info.GetNextProjectTypeList()[2];
                nodePos.x = rootNodePos.x - nodeWidth * 3 - nodeHorizontalDis;
                nodePos.y = rootNodePos.y - nodeHeight - nodeVerticalDis;
                projectPositionDic.Add(childKey1, nodePos);
                data = GetProjectDataType(childKey1);
                if (data != null)
                {
                    AddParentTypeToDic(childKey1, rootNodeType);
                }
                AddNodePosition(childKey1, nodePos);
                nodePos.x = rootNodePos.x;
                nodePos.y = rootNodePos.y - nodeHeight - nodeVerticalDis;
                projectPositionDic.Add(childKey2, nodePos);
                data = GetProjectDataType(childKey2);
                if (data != null)
                {
                    AddParentTypeToDic(childKey2, rootNodeType);
                }
                AddNodePosition(childKey2, nodePos);
                nodePos.x = rootNodePos.x + nodeWidth * 3 + nodeHorizontalDis;
                nodePos.y = rootNodePos.y - nodeHeight - nodeVerticalDis;
                projectPositionDic.Add(childKey3, nodePos);
                data = GetProjectDataType(childKey3);
                if (data != null)
                {
                    AddParentTypeToDic(childKey3, rootNodeType);
                }
                AddNodePosition(childKey3, nodePos);
                break;
        }
    }

    /// <summary>
    /// Identifies this handler when other code looks it up through
    /// GetHandler(HandlerType.Institute).
    /// </summary>
    public HandlerType GetHanderType()
    {
        return HandlerType.Institute;
    }

    /// <summary>
    /// Stays false until OnApplyInstituteProject has run at least once.
    /// </summary>
    public bool IsEnd()
    {
        return isInitFinish;
    }

    //请求研究所项目列表
    public void ApplyInstituteProject()
    {
        // Local state changes only when OnApplyInstituteProject handles the server's list.
        InstituteAction.GetInstance().ApplyInstituteProject();
    }

    //收到服务端研究所项目列表
    public void OnApplyInstituteProject(List<ProjectData> list)
    {
        // The server list replaces the researched list outright rather than merging into it.
        researchedProList.Clear();
        researchedProList.AddRange(list);
        foreach (ProjectData newProData in researchedProList)
        {
            for (int i = 0; i < allProjectList.Count; i++)
            {
                // Matching is by projectInfo.type, so a server entry replaces the placeholder of
                // the same type even when its infoId, which is its level, differs. Entries whose
                // ProjectInfo lookup gives null are skipped.
                if (allProjectList[i] != null && allProjectList[i].projectInfo != null && newProData.projectInfo != null && allProjectList[i].projectInfo.type == newProData.projectInfo.type)
                {
                    allProjectList[i] = newProData;
                }
            }
        }
        isInitFinish = true;
        //刷新界面
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求升级，研究新项目
    public void ApplyResearchProject(byte type, byte isDim)
    {
        InstituteAction.GetInstance().ApplyResearchProject(type, isDim);
    }

    //收到服务端请求升级回复
    public void OnApplyResearchProject(UInt16 infoId, byte state, int senond)
    {
        // The reply carries the remaining seconds and the new state byte (1 normal, 2 researching,
        // 3 waiting, as in ProjectData). An unknown infoId leaves data null, and selectProjectData
        // is then set to null too.
        ProjectData data = GetProjectData(infoId);
        if (data != null)
        {
            // The surplusSecond getter creates the timer on first use, so this may also register a
            // new timer with TimeManager.
            data.surplusSecond.currentTime = senond;
            data.state = state;
        }
        selectProjectData = data;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

	//请求完成研究
	public void ApplyCompleteResearch(byte type, bool isUseDiamond)
	{
		InstituteAction.GetInstance().ApplyCompleteResearch(type, isUseDiamond);
	}

	public void OnApplyCompleteResearch(ushort oldInfoId, ushort newInfoId)
    {
        // A finished level becomes a new ProjectData for the next level's id, which takes the old
        // object's place in both lists; the old object is then retired.
        ProjectData oldProjectData = GetProjectData(oldInfoId);
        if (oldProjectData != null) oldProjectData.SetStateNormal();
        ProjectData newProjectData = new ProjectData();
        newProjectData.infoId = newInfoId;
        newProjectData.SetStateNormal();
        // RefreshProjectData finds its target by the old infoId and also refreshes the panel
        // itself.
        RefreshProjectData(oldInfoId, newProjectData);
        selectProjectData = newProjectData;
        if (oldProjectData != null)
        {
            // The retired object's timer is zeroed and handed to TimeManager.RemoveTime; that
            // timer's onFinish was subscribed to request completion.
            oldProjectData.state = 1;
            oldProjectData.surplusSecond.currentTime = 0;
            TimeManager.GetInstance().RemoveTime(oldProjectData.surplusSecond);
        }
        // Research levels feed the ship bonuses from GetFightPropertyTable, so warship fight stats
        // are reset after a level changes.
        warshipController.ResetAllShipFightProperty();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

	/// <summary>
	/// Resyncs the server's remaining seconds onto the matching project and onto selectProjectData
	/// after a failed completion request.
	/// </summary>
	public void OnApplyCompleteResearchError(UInt16 infoId, int second)
	{
		ProjectData data = GetProjectData(infoId);
		if (data != null) data.surplusSecond.currentTime = second;
		selectProjectData.surplusSecond.currentTime = second;
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

    //刷新本地节点数据
    public void RefreshProjectData(UInt16 oldInfoId, ProjectData projectData)
    {
        // A project missing from researchedProList is appended. In allProjectList only the first
        // entry with the old id is replaced.
        bool isContain = false;
        for (int i = 0; i < researchedProList.Count; i++)
        {
            if (researchedProList[i].infoId == oldInfoId)
            {
                researchedProList[i] = projectData;
                isContain = true;
                break;
            }
        }
        if (isContain == false)
        {
            researchedProList.Add(projectData);
        }
        for (int i = 0; i < allProjectList.Count; i++)
        {
            if (allProjectList[i].infoId == oldInfoId)
            {
                allProjectList[i] = projectData;
                break;
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //请求取消研究项目
    public void ApplyCancelResearch()
    {
        // Cancels the selected project, identified by its type, so selectProjectData must be set.
        InstituteAction.GetInstance().ApplyCancelResearch(selectProjectData.projectInfo.type);
    }

    //服务端收到取消研究项目的回复
    public void OnApplyCancelResearch(UInt16 infoId)
    {
        // Only the state goes back to normal; the remaining-time value is left unchanged.
        ProjectData data = GetProjectData(infoId);
		data.SetStateNormal();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //收到研究所提供的某类型建筑加成数据
    public float GetBuildingPlusProperty(BuildingType type)
    {
        ProjectData projectData = null;
        // Building types map to fixed project types: the five mines to 1 through 5 and the shop to
        // 7. Other building types get no bonus.
        switch (type)
        {
            case BuildingType.GOLDMINE:
                projectData = GetProjectDataByType(1);
                break;
            case BuildingType.STEELMINE:
                projectData = GetProjectDataByType(2);
                break;
            case BuildingType.OILMINE:
                projectData = GetProjectDataByType(3);
                break;
            case BuildingType.COLORMETALMINE:
                projectData = GetProjectDataByType(4);
                break;
            case BuildingType.PRECISIONPARTMINE:
                projectData = GetProjectDataByType(5);
                break;
            case BuildingType.SHOP:
                projectData = GetProjectDataByType(7);
                break;
            default:
                break;
        }
        if (projectData != null)
        {
            // addPercent is in units of 1/10000, so 1500 becomes 0.15. An unmapped building type
            // or an unresearched project returns 0.
            return projectData.projectInfo.addPercent / 10000.0f;
        }
        return 0;
    }

    //收到研究所提供的舰船战斗属性加成数据
    public FightPropertyTable GetFightPropertyTable(WarshipType shipType)
    {
        FightPropertyTable propertyTable = new FightPropertyTable();
        ProjectData projectData = new ProjectData();
        // Each ship class uses a pair of project types, the higher one for hit points and the
        // lower one for attack: DESTROYER 11/10, LCRUISER 13/12, BATTLAIR 15/14, LCARRIER 32/31.
        switch (shipType)
        {
            case WarshipType.DESTROYER:
                projectData = GetProjectDataByType(11);
                if (projectData != null)
                {
                    // Unlike the building and experience bonuses, addPercent is copied here
                    // without scaling. Fields for an unresearched project keep the values the
                    // table was constructed with.
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(10);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            case WarshipType.LCRUISER:
                projectData = GetProjectDataByType(13);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(12);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            case WarshipType.BATTLAIR:
                projectData = GetProjectDataByType(15);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(14);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            case WarshipType.LCARRIER:
                projectData = GetProjectDataByType(32);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(31);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            default:
                break;
        }
        return propertyTable;
    }

    //收到研究所提供的国家舰船战斗属性加成数据
    public FightPropertyTable GetFightPropertyTable(byte nationType)
    {
        FightPropertyTable propertyTable = new FightPropertyTable();
        ProjectData projectData = new ProjectData();
        // The byte is cast to NationType. Each nation uses a hit-point/attack pair of project
        // types: JAPAN 17/16, GERMANY 19/18, UK 21/20, USA 23/22, RUSS 25/24.
        switch ((NationType)nationType)
        {
            case NationType.JAPAN:
                projectData = GetProjectDataByType(17);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(16);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            case NationType.GERMANY:
                projectData = GetProjectDataByType(19);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(18);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            case NationType.UK:
                projectData = GetProjectDataByType(21);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(20);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            case NationType.USA:
                projectData = GetProjectDataByType(23);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(22);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            case NationType.RUSS:
                projectData = GetProjectDataByType(25);
                if (projectData != null)
                {
                    propertyTable.hpVolumePercent = projectData.projectInfo.addPercent;
                    propertyTable.hpVolume = projectData.projectInfo.addNum;
                }
                projectData = GetProjectDataByType(24);
                if (projectData != null)
                {
                    propertyTable.atkPercent = projectData.projectInfo.addPercent;
                    propertyTable.atk = projectData.projectInfo.addNum;
                }
                break;
            default:
                break;
        }
        return propertyTable;
    }

    //收到研究所提供的战役经验加成数据
    public float GetBattleExpPlus()
    {
        // Project type 8 holds the battle experience bonus, scaled by 1/10000 like the building
        // bonus.
        ProjectData data = GetProjectDataByType(8);
        if (data != null)
        {
            return data.projectInfo.addPercent / 10000f;
        }
        return 0;
    }

    //收到研究所提供的建造时间缩短数据
    public float GetBuildingTimePlus()
    {
        // Project type 6 holds the build-time bonus, on the same 1/10000 scale, and gives 0 when
        // not researched.
        ProjectData projectData = GetProjectDataByType(6);
        if (projectData != null)
        {
            return projectData.projectInfo.addPercent / 10000.0f;
        }
        return 0;
    }

    //是否有能升级的项目，用于红点提示
    public bool CheckProjectDataCanLvUp()
    {
        // Only researched projects are checked, so a project the server has not reported never
        // turns on the hint.
        foreach (ProjectData data in researchedProList)
        {
            if (data.IsResearchAllowed && data.IsResourceEnough)
            {
                return true;
            }
        }
        return false;
    }

    public IEnumerator ShowInstitutePanel()
    {
        // Yields until PanelManager's show coroutine finishes.
        yield return PanelManager.GetInstance().ShowPanelCoroutine(Config.InstitutePanel, false, false);
    }
    //获取所有的研究项目数据列表
    public List<ProjectData> GetAllProjectList()
    {
        // Returns the live list, not a copy, so a caller that changes it changes controller state;
        // GetResearchedProList works the same way.
        return allProjectList;
    }

    //获取已收到的研究项目数据列表
    public List<ProjectData> GetResearchedProList()
    {
        return researchedProList;
    }

    //根据id获取研究项目数据
    public ProjectData GetProjectData(UInt16 infoId)
    {
        // Searches all projects, researched or not, and returns null when no entry has this id.
        foreach (var item in allProjectList)
        {
            if (item.infoId == infoId)
            {
                return item;
            }
        }
        return null;
    }

    //根据类型获取研究项目数据
    public ProjectData GetProjectDataType(byte projectType)
    {
        foreach (var item in allProjectList)
        {
            // Returns the first project of this type among all projects. Every entry's ProjectInfo
            // must resolve, because projectInfo.type is read without a check.
            if (item.projectInfo.type == projectType)
            {
                return item;
            }
        }
        return null;
    }

    //根据类型获取已研究的项目数据
    public ProjectData GetProjectDataByType(byte projectType)
    {
        // Restricted to researched projects; the bonus getters use this, so unresearched types
        // yield no bonus.
        foreach (var item in researchedProList)
        {
            if (item.projectInfo.type == projectType)
            {
                return item;
            }
        }
        return null;
    }

    //根据类型获取节点位置
    public Vector2 GetPositionByType(byte type)
    {
        if (projectPositionDic.ContainsKey(type))
        {
            return projectPositionDic[type];
        }
        // A type the layout never placed gets the origin.
        return Vector2.zero;
    }

    //生成研究所树结构节点数据
    private void AddNodePosition(byte parentNodeType, Vector2 parentPos)
    {
        // Recursive step of the layout: it places each child one level (160 units) below the
        // parent, records the parent link, then recurses into the child. A missing tree info or an
        // empty child list ends the recursion, and only nodes with one or two children are
        // expanded here.
        ProjectTreeInfo info = InstitutePool.GetProjectTreeInfo(parentNodeType);
        if (info != null && info.GetNextProjectTypeList().Count > 0)
        {
            ProjectData data = new ProjectData();
            if (info.GetNextProjectTypeList().Count == 1)
            {
                byte childNodeType = 0;
                Vector2 childNodePos = Vector2.zero;
                childNodeType = info.GetNextProjectTypeList()[0];
                childNodePos.y = parentPos.y - nodeHeight - nodeVerticalDis;
                // A single child's x is the average x of its already-placed parents (GetPos). When
                // another parent reaches the child later, its position is recomputed and stored
                // again, and its subtree is laid out again from there.
                if (!projectPositionDic.ContainsKey(childNodeType))
                {
                    childNodePos.x = GetPos(childNodeType);
                    projectPositionDic.Add(childNodeType, childNodePos);
                }
                else
                {
                    childNodePos.x = GetPos(childNodeType);
                    projectPositionDic[childNodeType] = childNodePos;
                }
                data = GetProjectDataType(childNodeType);
                if (data != null)
                {
                    AddParentTypeToDic(childNodeType, parentNodeType);
                }
                AddNodePosition(childNodeType, childNodePos);
            }
            else if (info.GetNextProjectTypeList().Count == 2)
            {
                Vector2 posLeft = Vector2.zero;
                Vector2 posRight = Vector2.zero;
                // Two children go one nodeWidth to either side, so a parent at x = -320 puts them
                // at -400 and -240.
                posLeft.x = parentPos.x - nodeWidth;
                posRight.x = parentPos.x + nodeWidth;
                posLeft.y = parentPos.y - nodeHeight - nodeVerticalDis;
                posRight.y = posLeft.y;
                byte leftChildType = info.GetNextProjectTypeList()[0];
                if (!projectPositionDic.ContainsKey(leftChildType))
                {
                    projectPositionDic.Add(leftChildType, posLeft);
                }
                else
                {
                    // A child already placed through another parent moves halfway back toward this
                    // parent: -400 becomes -360, and the earlier stored position is discarded.
                    posLeft.x = (posLeft.x + parentPos.x) / 2f;
                    projectPositionDic[leftChildType] = posLeft;
                }
                data = GetProjectDataType(leftChildType);
                if (data != null)
                {
                    AddParentTypeToDic(leftChildType, parentNodeType);
                }
                // The left subtree is finished before the right child is placed.
                AddNodePosition(leftChildType, posLeft);
                byte rightChildType = info.GetNextProjectTypeList()[1];
                if (!projectPositionDic.ContainsKey(rightChildType))
                {
                    projectPositionDic.Add(rightChildType, posRight);
                }
                else
                {
                    posRight.x = (posRight.x + parentPos.x) / 2f;
                    projectPositionDic[rightChildType] = posRight;
                }
                data = GetProjectDataType(rightChildType);
                if (data != null)
                {
                    AddParentTypeToDic(rightChildType, parentNodeType);
                }
                AddNodePosition(rightChildType, posRight);
            }
        }
    }

    //根据子节点类型得到父节点类型
    public List<byte> GetParentTypeList(byte childNodeType)
    {
        // Returns the stored list itself when present, otherwise a new empty list, never null.
        if (parentTypeListDic.ContainsKey(childNodeType))
        {
            return parentTypeListDic[childNodeType];
        }
        else
        {
            return new List<byte>();
        }
    }

    //建立父子节点索引数据
    private void AddParentTypeToDic(byte childNodeType, byte parentNodeType)
    {
        // Duplicate parent links are ignored, so revisiting a node during layout keeps each parent
        // once, in first-found order.
        if (parentTypeListDic.ContainsKey(childNodeType))
        {
            if (!parentTypeListDic[childNodeType].Contains(parentNodeType))
            {
                parentTypeListDic[childNodeType].Add(parentNodeType);
            }
        }
        else
        {
            List<byte> list = new List<byte>();
            list.Add(parentNodeType);
            parentTypeListDic.Add(childNodeType, list);
        }
    }

    /// <summary>
    /// Builds cumulative finish times in milliseconds for the research queue, in allProjectList
    /// order. A researching project resets the running total to its remaining time, and each
    /// waiting project after it adds its full upgrade time. For example, 30 s remaining and then a
    /// waiting 60 s project give 30000 and 90000.
    /// </summary>
    public List<long> GetTimeQueueList()
    {
        List<long> timeQueue = new List<long>();
        long preTimeStamp = 0;
        foreach (ProjectData projectData in allProjectList)
        {
            if (projectData != null && projectData.isResearching)
            {
                if (projectData.surplusSecond != null)
                {
                    // A waiting project seen before any researching one counts from 0.
                    preTimeStamp = (long)projectData.surplusSecond.currentTime * 1000L;
                    timeQueue.Add((long)projectData.surplusSecond.currentTime * 1000L);
                }
            }
            else if (projectData != null && projectData.isWaiting && projectData.projectInfo != null)
            {
                preTimeStamp += projectData.projectInfo.upLevelNeedTime * 1000;
                timeQueue.Add(preTimeStamp);
            }
        }
        return timeQueue;
    }

    /// <summary>
    /// Lists the names of researching and waiting projects, walking allProjectList in the same
    /// order as GetTimeQueueList.
    /// </summary>
    public List<string> GetProjectNameList()
    {
        List<string> projectNameQueue = new List<string>();
        foreach (ProjectData projectData in allProjectList)
        {
            if (projectData != null)
            {
                if (projectData.isResearching && projectData.projectInfo != null)
                {
                    projectNameQueue.Add(projectData.projectInfo.name);
                }
                else if (projectData.isWaiting && projectData.projectInfo != null)
                {
                    projectNameQueue.Add(projectData.projectInfo.name);
                }
            }
        }
        return projectNameQueue;
    }

    /// <summary>
    /// Averages the x of this type's parents (from InstitutePool) that already have positions, with
    /// integer division: parents at -320 and -240 give -280, and parents at -320 and 0 give -160.
    /// With no parent placed it returns 0.
    /// </summary>
    public int GetPos(byte type)
    { 
        int pos = 0;
        List<byte> parentTypeList = InstitutePool.GetParentProjectTypeList(type);
        int count = 0;
        for (int i = 0; i < parentTypeList.Count; i++)
        {
            if (projectPositionDic.ContainsKey(parentTypeList[i]))
            {
                Vector2 vector = projectPositionDic[parentTypeList[i]];
                pos = pos + (int)vector.x;
                count++;
            }
        }
        if (count > 1)
        {
            pos = pos / count;
        }
        return pos;
    }

    /// <summary>
    /// Looked up from the current player on every access.
    /// </summary>
    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
}
