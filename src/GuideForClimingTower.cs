/*
 * Runs the climbing-tower guide. DoGuide starts it at step 3701 and blocks other guides. Judge
 * reports completion to the server at 3701. At 3703 it waits for the war-center panel and scrolls
 * it to the climbing-tower entry. At 3704 it dequeues the guide, finishes it on the client and
 * re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForClimingTower : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        // No type check: any type passed in starts step 3701.
        GameManager.GetInstance().StartCoroutine(DoStep(3701));
        guideController.CanGuide = false;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 3701)
        {
            guideController.FinishGuideOnServer(GuideType.ClimbingTower);
        }
        else if (guideController.guidestep == 3703)
        {
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.ClimbingTower);
        }
        else if (guideController.guidestep == 3704)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.ClimbingTower));
            guideController.FinishGuideOnClient(GuideType.ClimbingTower);
            guideController.CanGuide = true;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.ClimbingTower;
    }
}
