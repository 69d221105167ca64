/*
 * Runs the resource-captain guide for GuideType.ResourceCaptain: it becomes current, blocks other
 * guides and starts at 2701. Judge reports completion to the server at 2701. At 2703 it waits for
 * the war-center panel and positions it on the captain resource entry. In that same step it
 * dequeues the guide, finishes on the client and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForResourceCaptain : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.ResourceCaptain)
        {
            guideController.CurGuide = this;
            guideController.CanGuide = false;
            GameManager.GetInstance().StartCoroutine(DoStep(2701));
        }
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2701)
        {
            guideController.FinishGuideOnServer(GuideType.ResourceCaptain);
        }
        else if (guideController.guidestep == 2703)
        {
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.ResourceGuanka_Captain);
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.ResourceCaptain));
            guideController.FinishGuideOnClient(GuideType.ResourceCaptain);
            guideController.CanGuide = true;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.ResourceCaptain;
    }
}
