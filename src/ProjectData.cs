/*
 * Holds one research project's runtime state: its level id, a state byte and a remaining-time
 * timer. Static data is not stored; projectInfo looks it up from InstitutePool by infoId on every
 * access, so changing infoId changes every derived value. The timer is created lazily through
 * TimeManager, and when it finishes it asks InstituteController to complete the research. The
 * eligibility properties combine parent levels from the controller's parent index, player
 * prestige, the level of building 1 against mainBaseLv, and the project's own state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ProjectData
{
    public UInt16 infoId;                   //项目Id
    public byte state;                      //研究选项状态, NORMAL 状态下可以研究, RESEARCHING 表示正在研究中, WAITING 表示等待研究
    /// <summary>
    /// Stays null until surplusSecond is first read.
    /// </summary>
    private MyTime second;                      //研究时间
    private const byte NORMAL = 1;
    private const byte RESEARCHING = 2;
    private const byte WAITING = 3;
    /// <summary>
    /// A nextLevelId of 0 marks the last level of a project.
    /// </summary>
    public bool isMaxLevel//是否满级
    {
        get
        {
            if (projectInfo.nextLevelId == 0)
            {
                return true;
            }
            return false;
        }
    }

    public bool isResearching//是否正在研究，服务端是否还在计时
    {
        get
        {
            if (this.state == ProjectData.RESEARCHING)
            {
                return true;
            }
            return false;
        }
    }

    public bool isWaiting
    {
        get
        {
            if (this.state == ProjectData.WAITING)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The onFinish handler is attached only when the timer is created, so each object subscribes
    /// it once.
    /// </summary>
    public MyTime surplusSecond
    {
        get
        {
            if (second == null)
            {
                second = TimeManager.GetInstance().AddTime(0);
                second.onFinish += this.ApplyCompleteResearch;

            }
            return second;
        }
    }

    public bool IsParentUnlock//父级节点是否已解锁
    {
        get
        {
            // Type 1 is the tree root and has no parents to check.
            if (projectInfo.type == 1)
            {
                return true;
            }
            List<byte> parentTypeList = instituteController.GetParentTypeList(projectInfo.type);
            for (int i = 0; i < parentTypeList.Count; i++)
            {
                ProjectData aimData = instituteController.GetProjectDataType(parentTypeList[i]);
                ProjectTreeInfo aimInfo = InstitutePool.GetProjectTreeInfo(parentTypeList[i]);
                if (aimData != null && aimInfo != null)
                {
                    // A needLv of 0 means this parent sets no requirement; for example, needLv 3
                    // with the parent at level 2 blocks research.
                    byte needLv = aimInfo.GetLv(projectInfo.type);
                    if (needLv > 0 && aimData.projectInfo.lv < needLv)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    public void ApplyCompleteResearch()
    {
        if (instituteController != null)
        {
            instituteController.ApplyCompleteResearch(projectInfo.type, false);
        }
    }

    public void SetStateNormal()
    {
        state = NORMAL;
    }

    public void SetStateResearching()
    {
        state = RESEARCHING;
    }

    public void SetStateWaiting()
    {
        state = WAITING;
    }

    public ProjectInfo projectInfo
    {
        get
        {
            return InstitutePool.GetProjectInfoById(infoId);
        }
    }

    public bool IsResearchAllowed//检查是否允许研究，检查父级，建筑，声望，研究状态等级是否能升级
    {
        get
        {
            if (IsParentUnlock && GameManager.GetInstance().GetPlayer().prestige >= projectInfo.needPrestige && buildingController.GetBuilding(1).GetBuildingInfo().level >= projectInfo.mainBaseLv && !isMaxLevel && !isWaiting && !isResearching)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsResourceEnough//研究的资源是否足够
    {
        get
        {
            // Currency ids and required amounts are paired by index; an empty cost list counts as
            // enough.
            for (int i = 0; i < projectInfo.GetNeedCurrencyTypeIdList().Count; i++)
            {
                int hasNum = GameManager.GetInstance().GetPlayer().GetCurrentCurrencyNum(projectInfo.GetNeedCurrencyTypeIdList()[i]);
                int needNum = projectInfo.GetNeedCurrencyNumList()[i];
                if (needNum > hasNum)
                {
                    return false;
                }
            }
            return true;
        }
    }

    private InstituteController instituteController
    {
        get
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
            }
            return null;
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
}
