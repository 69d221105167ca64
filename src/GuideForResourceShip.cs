/*
 * Runs the resource-ship guide for GuideType.ResourceShip: it becomes current, blocks other guides
 * and starts at 2501. Judge reports completion to the server at 2501. At 2503 it waits for the
 * war-center panel and positions it on the ship resource entry. In that same step it dequeues the
 * guide, finishes on the client and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForResourceShip : AbsGuide
{

    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.ResourceShip)
        {
            guideController.CurGuide = this;
            guideController.CanGuide = false;
            GameManager.GetInstance().StartCoroutine(DoStep(2501));
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.ResourceShip;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2501)
        {
            guideController.FinishGuideOnServer(GuideType.ResourceShip);
        }
        else if (guideController.guidestep == 2503)
        {
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.ResourceGuanka_Ship);
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.ResourceShip));
            guideController.FinishGuideOnClient(GuideType.ResourceShip);
            guideController.CanGuide = true;
        }
    }
}
