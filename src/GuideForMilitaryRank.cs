/*
 * Runs the military-rank guide, started at 2401 only when the type is MilitaryRank and that
 * function is open, with CanGuide cleared meanwhile. Judge reports completion to the server at
 * 2401. At 2403 it waits for the war-center panel and scrolls it to the military-rank entry. At
 * 2404 it dequeues the guide, finishes on the client and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForMilitaryRank : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.MilitaryRank);
        if (type == GuideType.MilitaryRank && state == FunctionShieldState.Open)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(2401));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.MilitaryRank;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2401)
        {
            guideController.FinishGuideOnServer(GuideType.MilitaryRank);
        }
        else if (guideController.guidestep == 2403)
        {
            // yield return null resumes on the next frame, so this loop polls once per frame until
            // the panel exists, with no timeout.
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.MilitaryRank);
        }
        else if (guideController.guidestep == 2404)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.MilitaryRank));
            guideController.FinishGuideOnClient(GuideType.MilitaryRank);
            guideController.CanGuide = true;
        }
    }
}
