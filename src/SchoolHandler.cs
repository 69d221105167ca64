/*
 * Keeps the client-side state for recruiting sailors and captains. Each Apply method either sends
 * a request through SchoolAction or shows a tip when a local limit is reached. The matching On
 * callback stores the server's lists, prices and counters, then refreshes SchoolPanel and the
 * current panel. The sailor, officer and guide handlers are looked up from the player on every
 * access. Coroutines open the school panel, poll until its instance exists, then switch it to a
 * tab. The class also keeps a local captain list keyed by position, and red-point checks derived
 * from the free counts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SchoolHandler : IHandler 
{
    /// <summary>
    /// Only AddRefreshNum changes this, by adding one; nothing in this class resets it, and both
    /// GetRefreshCount and GetRefreshNeedDim return it unchanged.
    /// </summary>
    public int refreshCount=0;
    //刷新卡的数量
    public int freeNum;
    //免费次数
    public SpellForPlayer curSelectSkill;           //当前技能
    /// <summary>
    /// Overwritten by every OnApplyEmployedSailors call; IsNeedRedPointSailor shows the sailor red
    /// point while this is above zero.
    /// </summary>
    public int refreshSailorFreeTime;				//水手的免费刷新次数
	public int refreshSailorCost;					//水手刷新的消耗元宝数
    /// <summary>
    /// OnApplyEmployedSailors clears this when an offer contains a sailor of quality 4 or higher;
    /// nothing in this class sets it to true.
    /// </summary>
    public bool IsContinuous;						//玩家刷新水手是否连续刷新
    public bool IsHiringSailor;						//玩家购买水手流程的判断，避免玩家刷新的过程中购买水手
	public bool IsContinuousCaptian;				//玩家刷新水手是否连续刷新
    //item data
    public Officer curCaptain;                      //当前选中的队长
    public SkillItem skillItem;
    public int CurIndex;
    /// <summary>
    /// When true, OnApplySpecialRecruit fires a just-recruited captain of quality 2 or lower right
    /// away.
    /// </summary>
    public bool isSellCD;
    public float NowSliderValue;
    /// <summary>
    /// Starts non-null and is never reassigned, so IsEnd is true. Slots can hold null, either from
    /// an id of 0 or from ChangeCaptian, so every reader must skip nulls.
    /// </summary>
    List<Officer> catpainList=new List<Officer>();
	List<SailorData> recruitSailorList = new List<SailorData>();//水手招募

    public bool IsNeedShowCapTips=true;  // 管理船员界面下显示红点
    public OfficialPosition manageOfficer = OfficialPosition.Captain;   // 管理船员界面下打开选将界面，选将界面的筛选显示  
    //显示的筛选类型 0 body 船员 1 captain 船员

    Player player;
    //item data  end
    public CaptainRefreshItem RefreshItem;

    #region 船长招募、点亮
    bool isLightMsgBack;
    bool isRecruitMsgBack;
    /// <summary>
    /// Replaced as a whole by OnApplyRecruitCost; keyed by the recruit type index that
    /// GetCaptainRecruitCostData takes.
    /// </summary>
    Dictionary<byte, CaptainRecruitCostData> recruitCaptainCostDic = new Dictionary<byte, CaptainRecruitCostData>();
    List<CaptainLightenData> captainLightenDataList = new List<CaptainLightenData>();
    List<Officer> recruitCaptainList = new List<Officer>();
    /// <summary>
    /// This list and recruitedSailorList collect results for the open panel and are cleared only
    /// when a new recruit-cost answer arrives.
    /// </summary>
    List<Officer> recruitedList = new List<Officer>();
    List<SailorData> recruitedSailorList = new List<SailorData>();

    #endregion
    public int dimFreeNum;
    #region IHandler
    /// <summary>
    /// A fresh lookup on each access; the as cast yields null if the Sailor handler is some other
    /// type.
    /// </summary>
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
    GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }
    OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }

    GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }
    public HandlerType GetHanderType()
    {
        return HandlerType.School;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer; 
    }
    /// <summary>
    /// Returns true whenever catpainList exists; NewCaptainInList adds only in that case.
    /// </summary>
    public bool IsEnd()
    {
        if (catpainList == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    #endregion

    /// <summary>
    /// 请求水手招募
    /// </summary>
    public void ApplyEmployedSailors() 
    {
        // The server's answer is handled by OnApplyEmployedSailors.
        SchoolAction.GetInstance().ApplyEmployedSailors();
    }
    /// <summary>
    /// 请求水手招募回调
    /// </summary>
    /// <param name="sailorDataList"></param>
	public void OnApplyEmployedSailors(List<SailorData> sailorDataList, int refreshFreeTime, int refreshCost)
    {
        // Clear plus AddRange copies the entries into this handler's own list, so later changes to
        // the caller's list container do not affect it.
        recruitSailorList.Clear();
        recruitSailorList.AddRange(sailorDataList);
		refreshSailorFreeTime = refreshFreeTime;
		refreshSailorCost = refreshCost;

        // Stops continuous refreshing at the first strong offer. For example, qualities 2, 3, 4
        // clear the flag at the third sailor and the loop breaks.
        if(IsContinuous)
        {
            for (int i = 0; i < sailorDataList.Count; i++)
            {
                if (sailorDataList[i].sailorInfo.quality >= 4)
                {
                    IsContinuous = false;
                    break;
                }
            }
        }

        // Refreshes only an existing panel that is active; a hidden panel is left stale.
        if (SchoolPanel.GetInstance() != null && SchoolPanel.GetInstance().gameObject.activeSelf)
        {
            SchoolPanel.GetInstance().RefreshSailorItem();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求购买指定水手
    /// </summary>
    /// <param name="sailorInfoId"></param>
	public void ApplyHiringSailor(UInt16 sailorInfoId) 
    {
        // Checked on the client before any request: at or above Config.MaxSailorCount, a tip is
        // shown and nothing is sent.
        if (sailorController.GetAllSailorsList().Count>=Config.MaxSailorCount)
        {
            TipManager.GetInstance().ShowFloatTip(Config.ConfigString[2081]);
            return;
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        SchoolAction.GetInstance().ApplyHiringSailor(sailorInfoId);  
    }
    /// <summary>
    /// 回调处理
    /// </summary>
    /// <param name="sailorData"></param>
	public void OnApplyHiringSailor(SailorData sailorData)
    {
        sailorController.AddNewSailor(sailorData);

        // Marks the first offered sailor with the hired infoId as taken by setting infoId to 0
        // instead of removing it, so list length and slot order stay intact. A second offer of the
        // same type stays available.
        foreach (SailorData sailor in recruitSailorList)
        {
            if (sailor.infoId == sailorData.infoId)
            {
                sailor.infoId = 0;
                break;
            }
        }
        SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        // With the panel open, the hire joins recruitedSailorList for on-panel display; otherwise
        // only a floating tip announces it.
        if (schoolPanel != null && schoolPanel.gameObject.activeSelf)
        {
            recruitedSailorList.Add(sailorData);
            schoolPanel.ShowRecruitedSailor();
        }
        else
        {
            TipManager.GetInstance().ShowAddSailorTip(sailorData);  
        }
        PanelManager.GetInstance().RefrushCurrentPanel();

        // In the America area, quality 4 and quality 5 hires are reported to the SDK under
        // different tags; only the quality 5 report includes tinyTypeId.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            if (sailorData.sailorInfo.quality == 4)
            {
                DraviTraGameSDK.submitExtendData("crewcardA", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailorData.infoId, 0, sailorData.currentLv, 0, 0);
            }
            else if (sailorData.sailorInfo.quality == 5)
            {
                DraviTraGameSDK.submitExtendData("crewcardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailorData.infoId, 0, sailorData.currentLv, sailorData.sailorInfo.tinyTypeId, 0);
            }
        }
    }


    /// <summary>
    /// 请求手动刷新处理
    /// </summary>
	public void ApplyRefreshEmployedSailors() 
    {
        // The true argument is passed straight to SchoolAction.
        SchoolAction.GetInstance().ApplyRefreshEmployedSailors(true);
    }
    /// <summary>
    /// 回调处理
    /// </summary>
    public void OnApplyRefreshEmployedSailors()
    {

    }

    #region 船长招募


    /// <summary>
    /// 请求查询招募价格
    /// </summary>
    public void ApplyRecruitCost()
    {
        SchoolAction.GetInstance().ApplyRecruitCost();
    }
    /// <summary>
    /// 请求查询招募价格回调
    /// </summary>
    public void OnApplyRecruitCost(Dictionary<byte, CaptainRecruitCostData> dic)
    {
        // Replaces the cost table and clears both recruited lists, so each new price query starts
        // with an empty results display.
        recruitCaptainCostDic = dic;
        recruitedList.Clear();
        recruitedSailorList.Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// 请求船长点亮
    /// </summary>
    public void ApplyLeightenPosition()
    {
        SchoolAction.GetInstance().ApplyLeightenPosition();
    }
    /// <summary>
    /// 请求船长点亮回调
    /// </summary>
    public void OnApplyLeightenPosition(List<CaptainLightenData> list)
    {
        // The list is stored before StartRecruitCaptain runs, so the panel can read it through
        // GetCaptainLightenDataList. Unlike the sailor callback, the panel is not required to be
        // active.
        captainLightenDataList = list;
        SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (schoolPanel != null)
        {
            schoolPanel.StartRecruitCaptain();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// 请求特殊招募
    /// </summary>
    /// <param name="typeIndex"></param>
    public void ApplySpecialRecruit(byte typeIndex)
    {
        // Client-side limit: at Config.MaxCaptainCount captains or more, tip 22011 is shown and no
        // request is sent.
        if (captainController.officerList.Count < Config.MaxCaptainCount)
        {
            SchoolAction.GetInstance().ApplySpecialRecruit(typeIndex);
        }
        else
        {
            TipManager.GetInstance().ShowTip(22011);
        }
    }
    /// <summary>
    /// 请求特殊招募回调
    /// </summary>
    public void OnApplySpecialRecruit(byte typeIndex, List<Officer> list)
    {
        // Type 5 hands the whole list to TenRecruit. Types 3 and 4 show a popup for the first
        // captain, passing true once the CaptainSchool guide is finished. Any other type appends
        // the first captain to recruitedList. Every path except type 5 reads list[0], so the list
        // must not be empty.
        recruitCaptainList = list;
        SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (typeIndex == 5)
        {
            if (schoolPanel != null)
            {
                schoolPanel.TenRecruit();
            }
        }
        else if (typeIndex == 3 || typeIndex == 4)
        {
            if (!guideController.IsFinishGuide(GuideType.CaptainSchool))
            {
                MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
                TipManager.GetInstance().ShowAddCaptain(list[0]);
            }
            else
            {
                MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
                TipManager.GetInstance().ShowAddCaptain(list[0], true);
            }
        }
        else
        {
            MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
            recruitedList.Add(list[0]);
            if (schoolPanel != null)
            {
                schoolPanel.ShowCaptain();
            }
        }
        // Only list[0] is checked, even after a type 5 recruit. A captain of quality 2 or lower
        // becomes the officer handler's sole selection, is flagged as an academy fire, and is
        // fired by id.
        if (isSellCD)
        {
            Officer officer = list[0];
            if (officer.officerInfo.quality <= 2)
            {
                List<int> listT = new List<int>();
                listT.Add(list[0].id);
                captainController.SelectCapList.Clear();
                captainController.SelectCapList.Add(officer);
                captainController.isAcadeFireOfficer = true;
                OfficerAction.GetInstance().FireCaptain(listT);

            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    public int GetRefreshCount()
    {
        // Both branches yield refreshCount, e.g. 0 when it is 0 and 3 when it is 3.
        if (refreshCount != 0) return refreshCount;
        return 0;
    }
    /// <summary>
    /// 显示招募水手界面
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShowSailorPanel()
    {
        // Skips CheckOpenSchool and passes true to ShowPanelCoroutine, while the Active variants
        // pass false.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, true));
        // Polls every 0.1 seconds until the panel instance is available, because OnCheckSailors
        // needs it.
        while (SchoolPanel.GetInstance() == null)
        {
            yield return new WaitForSeconds(0.1f);
        }
        SchoolPanel.GetInstance().OnCheckSailors();
        yield break;
    }
    public IEnumerator ShowSailorPanelActive()
    {
        // CheckOpenSchool returns true, so the tip 40013 branch is not reached with the shown
        // code.
        bool IsOpen = CheckOpenSchool();
        if (IsOpen)
        {
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false));
            while (SchoolPanel.GetInstance() == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            SchoolPanel.GetInstance().OnCheckSailors();
        }
        else
        {
            TipManager.GetInstance().ShowTip(40013);
        }
        yield break;
    }
    public IEnumerator ShowForOneCaptainDetail()
    {
        // After the manage panel opens, the filter is set to captains and all four toggles are
        // turned on. The panel is refreshed with those settings before ShowDetail shows
        // curCaptain.
        yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ManagCaptainSailorPanel, false));
        ManagCaptainSailorPanel panel = PanelManager.GetInstance().GetPanel(Config.ManagCaptainSailorPanel) as ManagCaptainSailorPanel;
        if (panel != null)
        {
            manageOfficer = OfficialPosition.Captain;
            panel.captainList.toggleJAP.value = true;
            panel.captainList.toggleNAZI.value = true;
            panel.captainList.toggleUK.value = true;
            panel.captainList.toggleUS.value = true;
            PanelManager.GetInstance().RefrushCurrentPanel();
            panel.ShowDetail(curCaptain);
        }
        yield break;
    }
    /// <summary>
    /// 船长界面
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShowCaptainPanel()
    {
        // Same flow as ShowSailorPanel, but it checks CheckOpenSchool and ends on the captain tab.
        bool IsOpen = CheckOpenSchool();
        if (IsOpen)
        {
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, true));
            while (SchoolPanel.GetInstance() == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            SchoolPanel.GetInstance().OnCheckCaptains();
        }
        else
        {
            TipManager.GetInstance().ShowTip(40013);
        }
        yield break;
    }
    public IEnumerator ShowCaptainPanelActive()
    {
        bool IsOpen = CheckOpenSchool();
        if (IsOpen)
        {
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false));
            while (SchoolPanel.GetInstance() == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            SchoolPanel.GetInstance().OnCheckCaptains();
        }
        else
        {
            TipManager.GetInstance().ShowTip(40013);
        }
        yield break;
    }
    /// <summary>
    /// Same open-and-poll flow as ShowCaptainPanelActive, ending on the captain shop instead of the
    /// captain tab.
    /// </summary>
    public IEnumerator ShowCaptainPanelActiveShop()
    {
        bool IsOpen = CheckOpenSchool();
        if (IsOpen)
        {
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel, false));
            while (SchoolPanel.GetInstance() == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            SchoolPanel.GetInstance().ShowCaptainShop();
        }
        else
        {
            TipManager.GetInstance().ShowTip(40013);
        }
        yield break;
    }
    #region 船长
    /// <summary>
    /// Adds the result even when NewCaptain returns null for id 0, leaving a null placeholder; pos
    /// is set only on a real captain.
    /// </summary>
    public void NewCaptainInList(int captainId, int pos)
    {
        if (IsEnd())
        {
            Officer captain = NewCaptain(captainId);
            if (captain != null)
            {
                captain.pos = pos;
            }
            catpainList.Add(captain);
        }
    }

    /// <summary>
    /// Nulls every slot at that position instead of removing it, so the indices of other captains
    /// do not shift.
    /// </summary>
    public void ChangeCaptian(int pos)
    {
        for (int i = 0; i < catpainList.Count; i++)
        {
            if (catpainList[i] != null && catpainList[i].pos == pos)
            {
                catpainList[i] = null;
            }
        }
    }


    public List<Officer> CaptainList()
    {
        if (catpainList != null) return catpainList;
        return null;
    }

    /// <summary>
    /// The id is used as both id and infoId. The star is read from officerInfo only after infoId is
    /// set, and the default spells are added last. An id of 0 returns null.
    /// </summary>
    public Officer NewCaptain(int id)
    {
        if (id != 0)
        {
            Officer captain = new Officer();
            captain.id = id;
            captain.infoId = id;
            captain.star = captain.officerInfo.star;
            captain.AddAllDefaultSpell();
            return captain;
        }
        return null;
    }
    #endregion
    public int GetRefreshNeedDim()
    {
        return refreshCount;
    }
    public int GetFreeNum()
    {
        return freeNum;
    }
    public void SetFreeNum(int num)
    {
        freeNum = num;
    }
    public void AddRefreshNum()
    {
        refreshCount++;
    }

    /// <summary>
    /// An id of 0 returns null at once; otherwise this skips null slots and returns the first
    /// captain whose id matches.
    /// </summary>
    public Officer GetCapFromAcademy(int id)
    {
        if (id == 0)
        {
            return null;
        }
        foreach (Officer cap in catpainList)
        {
            if (cap != null && cap.id == id)
            {
                return cap;
            }
        }
        return null;
    }
    /// <summary>
    /// Does nothing until RefreshItem is assigned; otherwise it plays that object's Animation
    /// component.
    /// </summary>
    public void PlayRecruitAni()
    {
        if (null == RefreshItem)
        {
            return;
        }
        RefreshItem.gameObject.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Reads only the first offered sailor, so recruitSailorList must hold at least one entry;
    /// returns true when that entry has no sailorInfo.
    /// </summary>
    public bool CheckIsRecruit()
    {
        if (recruitSailorList[0].sailorInfo == null)
        {
            return true;
        }
        return false;
    }

    #region 船长招募、点亮获取方法
    /// <summary>
    /// These getters return the live collections, so callers see later updates and any change they
    /// make alters this handler's state.
    /// </summary>
    public List<SailorData> GetRecruitSailorList()
    {
        return recruitSailorList;
    }
    public CaptainRecruitCostData GetCaptainRecruitCostData(byte typeIndex)
    {
        // Returns null for a type index missing from the latest cost answer, or before any answer
        // has arrived.
        if (recruitCaptainCostDic.ContainsKey(typeIndex))
        {
            return recruitCaptainCostDic[typeIndex];
        }
        return null;
    }
    public List<CaptainLightenData> GetCaptainLightenDataList()
    {
        return captainLightenDataList;
    }
    public List<Officer> GetRecruitCaptainList()
    {
        return recruitCaptainList;
    }
    public List<Officer> GetRecruitedList()
    {
        return recruitedList;
    }
    public List<SailorData> GetRecruitedSailorList()
    {
        return recruitedSailorList;
    }
    #endregion


    /// <summary>
    /// Depends only on dimFreeNum, which is public and not assigned inside this class.
    /// </summary>
    public bool IsNeedRedPointCaptain()   // 船长栏 红点的显示需求
    {
         return dimFreeNum > 0;
       
    }
    public bool IsNeedRedPointSailor()   // 船员栏 红点的显示需求
    {
        int level = GameManager.GetInstance().GetPlayer().level;
        // The sailor red point stays off below the level required by open info 1. For example,
        // with a requirement of 10, a level 9 player gets false even with free refreshes left.
        if (level < SailorPool.GetOpenInfo(1).needCaptainLv)
        {
            return false;
        }

        return refreshSailorFreeTime > 0;       
    }

    public bool CheckOpenSchool()   // 船员界面是否开启
    {
        return true;
    }

    /// <summary>
    /// Shows the combined red point when either the captain or the sailor tab needs one.
    /// </summary>
    public bool IsNeedRedPoint()
    {
        return IsNeedRedPointCaptain() || IsNeedRedPointSailor();
    }
}
