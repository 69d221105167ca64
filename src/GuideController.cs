/*
 * Keeps the finished guides as bits of guideData and runs the guides. Init builds allGuides, which
 * every lookup searches, so it must run before InitGuide. InitGuide takes the server's bits, fills
 * guideList from GuidePool's forced queue without the finished guides, then lets JudgeGuide add
 * guides whose start level is reached to Temp_GuideList; OpenBuildingDoGuide does the same for a
 * newly opened building. Finishing a guide sets its bit, sends the bits through GuideAction,
 * removes the guide from both lists and hides GuidePanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导控制器: keeps the player's guide data (one bit per GuideType, set when the guide is finished) and runs the guides
/// </summary>
public class GuideController : IHandler
{
    /// <summary>
    /// Bit (int)GuideType is set once that guide is finished; FinishAll stores -1, which sets every
    /// bit.
    /// </summary>
    int guideData;
    public bool initfinish;
    /// <summary>当前步骤</summary>
    public int guidestep;
    public AbsGuide CurGuide;
    public bool CanGuide = true;
    public bool FollowPos;
    public bool NeedWaiting;
    public bool NeedWaitingMsg;
    public int MsgID;
    public GameObject SendBtn;
    /// <summary>新手礼包可领取</summary>
    public bool CanOpenNewPackage;
    /// <summary>强制引导队列中未完成的引导</summary>
    public List<AbsGuide> guideList = new List<AbsGuide>();
    /// <summary>已满足条件、等待开始的引导</summary>
    public List<AbsGuide> Temp_GuideList = new List<AbsGuide>();
    /// <summary>
    /// Lookups return the first entry whose GetGuideType matches.
    /// </summary>
    List<AbsGuide> allGuides = new List<AbsGuide>();

    public HandlerType GetHanderType()
    {
        return HandlerType.GUIDE;
    }

    public void Init(Player oPlayer)
    {
        // A GuideType with no instance here makes GetGuideFromType return null, so InitGuide and
        // DoGuide skip it.
        allGuides = new List<AbsGuide> { new GuideForGuanka(), new GuideForMine(), new GuideForMission(), new GuideForFightAgain1(),
            new GuideForFightAgain2(), new GuideForBluePrints(), new GuideForCaptain(), new GuideForShipHouse(), new GuideForFactory(),
            new GuideForSoulShop(), new GuideForCaptainPromation(), new GuideForUseSkill2(), new GuideForMilitaryRank(), new GuideForResourceShip(),
            new GuideForResourceBuilding(), new GuideForResourceCaptain(), new GuideForMedal(), new GuideForWarshipReform(), new GuideForUseSkill(),
            new GuideForCaptainRank(), new GuideForAdvanced(), new GuideForMineSteel(), new GuideForArena(), new GuideForClimingTower(),
            new GuideForInstitute(), new GuideForCaptainSkill(), new GuideForSailor(), new GuideForShop(), new GuideForFriend(), new GuideForGuild(),
            new GuideForFightAgain3(), new GuideForFightAgain4(), new GuideForFightAgain5() };
        // guideData is not reset here; it keeps its value until InitGuide or SetGuideData.
        initfinish = false;
        CurGuide = null;
        guideList.Clear();
        Temp_GuideList.Clear();
    }

    public bool IsEnd()
    {
        return initfinish;
    }

    public int GetGuideData()
    {
        return guideData;
    }

    public void SetGuideData(int data)
    {
        guideData = data;
    }

    /// <summary>收到服务器的引导数据</summary>
    public void InitGuide(int data)
    {
        guideData = data;
        guideList.Clear();
        foreach (GuideQueueInfo queue in GuidePool.GetForceQueue())
        {
            AbsGuide guide = GetGuideFromType((GuideType)queue.id);
            if (guide != null && !IsFinishGuide(guide.GetGuideType()))
                guideList.Add(guide);
        }
        // Reads the player's level, so a logged-in player is required.
        JudgeGuide();
    }

    public bool IsFinishGuide(GuideType type)
    {
        return FillBitElementHelper.CheckInt32Element(guideData, (int)type);
    }

    public AbsGuide GetGuideFromType(GuideType type)
    {
        return allGuides.Find(g => g.GetGuideType() == type);
    }

    /// <summary>强制引导队列中下一个引导</summary>
    public AbsGuide GetGuideQueue()
    {
        // Drops finished guides first, so a non-null result (as GameManager.IsInGuide checks)
        // means an unfinished forced guide is waiting.
        guideList.RemoveAll(g => IsFinishGuide(g.GetGuideType()));
        return guideList.Count > 0 ? guideList[0] : null;
    }

    public void DoGuide(GuideType type)
    {
        AbsGuide guide = GetGuideFromType(type);
        if (guide == null || IsFinishGuide(type))
            return;
        // Each call restarts the guide from its first step.
        guide.CurIndex = 0;
        guide.DoGuide(type);
    }

    /// <summary>直接执行某一步</summary>
    public IEnumerator DoStep(int step)
    {
        foreach (AbsGuide guide in allGuides)
        {
            GuideQueueInfo queue = guide.QueueInfo;
            if (queue != null && queue.steps.Contains(step))
            {
                // E.g. a queue with steps [10, 11, 12] and step 11 gives CurIndex 1. Only the
                // first guide containing the step runs; a step found in no queue ends the
                // coroutine at once.
                guide.CurIndex = queue.steps.IndexOf(step);
                yield return GameManager.GetInstance().StartCoroutine(guide.DoStep(step));
                yield break;
            }
        }
    }

    /// <summary>按玩家等级加入可开始的引导</summary>
    public void JudgeGuide()
    {
        int level = GameManager.GetInstance().GetPlayer().level;
        foreach (AbsGuide guide in allGuides)
        {
            GuideQueueInfo queue = guide.QueueInfo;
            // Skips guides without steps, guides with a nonzero nextGuide, and guides already in
            // the forced queue.
            if (queue == null || queue.steps.Count == 0 || queue.nextGuide != 0 || guideList.Contains(guide))
                continue;
            GuidePool.GuideItemInfo info = GuidePool.GetGuideInfo(queue.steps[0]);
            // Level 0 never triggers a guide by level. E.g. start level 5 at player level 5 adds
            // the guide.
            if (info != null && info.level > 0 && info.level <= level)
                AddTempGuide(guide);
        }
    }

    /// <summary>建筑开启后加入该建筑的引导</summary>
    public void OpenBuildingDoGuide(byte id)
    {
        ConstructionController building = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        // The building type's name is compared with the buttonName of each guide's first step.
        string name = building.GetBuildingFromID(id).getBuildingType().ToString();
        foreach (AbsGuide guide in allGuides)
        {
            GuideQueueInfo queue = guide.QueueInfo;
            if (queue == null || queue.steps.Count == 0)
                continue;
            GuidePool.GuideItemInfo info = GuidePool.GetGuideInfo(queue.steps[0]);
            if (info != null && info.buttonName == name)
                AddTempGuide(guide);
        }
    }

    void AddTempGuide(AbsGuide guide)
    {
        // Finished guides and duplicates are not added.
        if (!IsFinishGuide(guide.GetGuideType()) && !Temp_GuideList.Contains(guide))
            Temp_GuideList.Add(guide);
    }

    /// <summary>引导中只能点引导指向的建筑</summary>
    public bool CheckBuilding(Construction building)
    {
        // With no current guide, or with GuidePanel missing or hidden, every building can be
        // clicked.
        if (CurGuide == null || GuidePanel.GetInstance() == null || !GuidePanel.GetInstance().gameObject.activeSelf)
            return true;
        GuidePool.GuideItemInfo info = GuidePool.GetGuideInfo(guidestep);
        // Only a step on "BuildView" restricts clicks, and then only to the building whose type
        // name matches the step's buttonName.
        return info == null || info.panelName != "BuildView" || info.buttonName == building.getBuildingType().ToString();
    }

    /// <summary>战舰改造是否开放</summary>
    public bool CheckUnitOpen()
    {
        return GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.WarShipReform) == FunctionShieldState.Open;
    }

    public void FinishGuideOnServer(GuideType type)
    {
        // The bit is set locally before the bits and the current step are sent.
        guideData = FillBitElementHelper.SetInt32Element(guideData, (int)type, true);
        GuideAction.GetInstance().SendGuidStep(guideData);
        GameManager.GetInstance().StartCoroutine(GuideAction.GetInstance().ApplySendStep(guidestep));
        // Finishing the Mission guide makes the new-player package available.
        if (type == GuideType.Mission)
            CanOpenNewPackage = true;
    }

    public void FinishCurGuideOnServer()
    {
        if (CurGuide != null)
            FinishGuideOnServer(CurGuide.GetGuideType());
    }

    public void FinishGuideOnClient(GuideType type)
    {
        AbsGuide guide = GetGuideFromType(type);
        guideList.Remove(guide);
        Temp_GuideList.Remove(guide);
        if (CurGuide != null && CurGuide.GetGuideType() == type)
            CurGuide = null;
        FollowPos = false;
        NeedWaitingMsg = false;
        if (GuidePanel.GetInstance() != null)
        {
            GuidePanel.GetInstance().ClearGoList();
            GuidePanel.GetInstance().gameObject.SetActive(false);
        }
    }

    public void FinishGuide(GuideType type)
    {
        // The server is updated only if the bit is not already set; the client cleanup runs either
        // way.
        if (!IsFinishGuide(type))
            FinishGuideOnServer(type);
        FinishGuideOnClient(type);
    }

    /// <summary>跳过全部引导</summary>
    public void FinishAll()
    {
        // With every bit set, IsFinishGuide is true for each type.
        guideData = -1;
        GuideAction.GetInstance().SendGuidStep(guideData);
        CurGuide = null;
        CanGuide = true;
        guideList.Clear();
        Temp_GuideList.Clear();
        if (GuidePanel.GetInstance() != null)
        {
            GuidePanel.GetInstance().ClearGoList();
            GuidePanel.GetInstance().gameObject.SetActive(false);
        }
    }

    /// <summary>新手礼包已领取: 显示礼包内容</summary>
    public void OpenNewPlayerPackage()
    {
        // The flag is cleared even when the package is empty and no tip is shown.
        CanOpenNewPackage = false;
        BackpackController backpack = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        if (backpack.NewPlayer_Package.Count > 0)
            TipManager.GetInstance().ShowAddItemTip(backpack.NewPlayer_Package);
    }
}
