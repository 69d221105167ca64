/*
 * Runs the guild guide for GuideType.Guild from step 4301, blocking other guides meanwhile. Judge
 * reports completion to the server at 4301. At 4302 it removes the guide from the pending list,
 * finishes it through FinishGuide and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForGuild : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.Guild)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(4301));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Guild;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 4301)
        {
            guideController.FinishGuideOnServer(GuideType.Guild);
        }
        else if (guideController.guidestep == 4302)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Guild));
            guideController.FinishGuide(GuideType.Guild);
            guideController.CanGuide = true;
        }
        yield break;
    }
}
