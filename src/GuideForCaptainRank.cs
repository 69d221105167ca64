/*
 * Starts the captain-rank guide at step 3101, but only when the requested type is CaptainRank and
 * the CaptainRank function is open; starting it sets CanGuide false so other guides wait.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForCaptainRank : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CaptainRank);
        if (type == GuideType.CaptainRank && state == FunctionShieldState.Open)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(3101));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.CaptainRank;
    }

    public override IEnumerator Judge(int step)
    {
        yield break;
    }
}
