/*
 * Runs the friend guide for GuideType.Friend, starting at 4201 and blocking other guides. Judge
 * reports completion to the server at 4201; at 4203 it dequeues itself and finishes on the client.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForFriend : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.Friend)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(4201));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Friend;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 4201)
        {
            guideController.FinishGuideOnServer(GuideType.Friend);
        }
        else if (guideController.guidestep == 4203)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Friend));
            guideController.FinishGuideOnClient(GuideType.Friend);
            // CanGuide is restored one frame after the client finish rather than in the same
            // frame.
            yield return null;
            guideController.CanGuide = true;
        }
    }
}
