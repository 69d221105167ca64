/*
 * Runs the ship-factory guide when asked for GuideType.Factory; it becomes the current guide,
 * starts step 2001 and blocks other guides. Judge reports completion to the server at 2001. At
 * 2003 it waits frame by frame for the war-center panel and positions it on the ship factory. At
 * 2010 it dequeues itself, finishes on the client and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForFactory : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.Factory)
        {
            guideController.CurGuide = this;
            GameManager.GetInstance().StartCoroutine(DoStep(2001));
            guideController.CanGuide = false;
        }
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2001)
        {
            guideController.FinishGuideOnServer(GuideType.Factory);
        }
        else if (guideController.guidestep == 2003)
        {
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.ShipFactory);
        }
        else if (guideController.guidestep == 2010)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Factory));
            guideController.FinishGuideOnClient(GuideType.Factory);
            guideController.CanGuide = true;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Factory;
    }
}
