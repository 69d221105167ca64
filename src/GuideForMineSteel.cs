/*
 * Runs the steel-mine guide from step 3201 for any type passed in, blocking other guides. At 3202
 * Judge dequeues and finishes it and re-enables guiding. It then starts the next pending guide, if
 * any remains in Temp_GuideList.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForMineSteel : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        GameManager.GetInstance().StartCoroutine(DoStep(3201));
        guideController.CanGuide = false;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 3202)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Mine_Steel));
            guideController.FinishGuide(GuideType.Mine_Steel);
            guideController.CanGuide = true;
            // The removal above comes first, so index 0 is the next pending guide, never this one.
            if (guideController.Temp_GuideList.Count > 0)
            {
                guideController.DoGuide(guideController.Temp_GuideList[0].GetGuideType());
            }
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Mine_Steel;
    }
}
