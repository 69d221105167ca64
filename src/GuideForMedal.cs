/*
 * Runs the medal guide only when the requested type is Medal and the Medal function is open; it
 * then becomes the current guide, starts at 2801 and blocks other guides. Judge reports completion
 * to the server at 2801. At 2802 it dequeues itself, calls FinishGuide and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForMedal : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.Medal);
        if (type == GuideType.Medal && state == FunctionShieldState.Open)
        {
            guideController.CurGuide = this;
            GameManager.GetInstance().StartCoroutine(DoStep(2801));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Medal;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2801)
        {
            guideController.FinishGuideOnServer(GuideType.Medal);
        }
        else if (guideController.guidestep == 2802)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Medal));
            guideController.FinishGuide(GuideType.Medal);
            guideController.CanGuide = true;
        }
        yield break;
    }
}
