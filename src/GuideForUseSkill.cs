/*
 * Pauses and resumes the battle around the use-skill guide steps. Steps 3001 and 3003 set
 * FollowPos and stop the battle; steps 3002 and 3004 continue it, and 3004 also finishes the guide
 * on the client. Judge branches on the step argument, and the base DoGuide starts it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class GuideForUseSkill : AbsGuide
{
    public int SkillCount;

    public override GuideType GetGuideType()
    {
        return GuideType.UseSkill;
    }

    public override IEnumerator Judge(int step)
    {
        BattleController battleController = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        if (step == 3001)
        {
            guideController.FollowPos = true;
            battleController.StopBattle();
        }
        else if (step == 3002)
        {
            battleController.ContinueBattle();
        }
        else if (step == 3003)
        {
            guideController.FollowPos = true;
            battleController.StopBattle();
        }
        else if (step == 3004)
        {
            battleController.ContinueBattle();
            guideController.FinishGuideOnClient(GuideType.UseSkill);
        }
        yield break;
    }
}
