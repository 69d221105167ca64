/*
 * Holds the first fight-again guide; it has no DoGuide override, and Judge only makes it the
 * controller's current guide.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForFightAgain1 : AbsGuide
{
    /// <summary>
    /// 任务控制器
    /// </summary>
    MissionController missionController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MISSION) as MissionController;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.FightAgain1;
    }

    public override IEnumerator Judge(int step)
    {
        guideController.CurGuide = this;
        yield break;
    }

    /// <summary>
    /// Returns true while mission 61002, looked up with first argument 1, has IsFinish equal to 0,
    /// and false for any other value; a null lookup result throws on the field access.
    /// </summary>
    public bool CheckMission()
    {
        MissionForPlayer mis = missionController.GetMissionInfo(1, 61002);
        if (mis.IsFinish == 0)
        {
            return true;
        }
        return false;
    }
}
