/*
 * Runs the institute guide, starting at step 3801 for whatever type DoGuide receives and blocking
 * other guides. Judge reports completion to the server at 3801; at 3805 it dequeues the guide,
 * finishes it on the client and lets guiding resume.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForInstitute : AbsGuide
{

    public override void DoGuide(GuideType type)
    {
        GameManager.GetInstance().StartCoroutine(DoStep(3801));
        guideController.CanGuide = false;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 3801)
        {
            guideController.FinishGuideOnServer(GuideType.Institute);
        }
        else if (guideController.guidestep == 3805)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Institute));
            guideController.FinishGuideOnClient(GuideType.Institute);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Institute;
    }
}
