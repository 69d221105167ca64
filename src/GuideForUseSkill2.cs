/*
 * Runs the second use-skill guide from step 2301 when asked for UseSkill2, without touching
 * CanGuide. Step 2301 sets FollowPos and stops the battle. Step 2302 continues the battle and
 * makes the FightAgain1 guide the controller's current guide.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class GuideForUseSkill2 : AbsGuide
{
    public int SkillCount;

    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.UseSkill2)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(2301));
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.UseSkill2;
    }

    public override IEnumerator Judge(int step)
    {
        BattleController battleController = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        if (step == 2301)
        {
            guideController.FollowPos = true;
            battleController.StopBattle();
        }
        else if (step == 2302)
        {
            battleController.ContinueBattle();
            guideController.CurGuide = guideController.GetGuideFromType(GuideType.FightAgain1);
        }
        yield break;
    }
}
