/*
 * Runs the resource-building guide for GuideType.ResourceBuilding: it becomes current, blocks
 * other guides and starts at 2601. Judge reports completion to the server at 2601. At 2603 it
 * waits for the war-center panel and positions it on the building resource entry. In that same
 * step it dequeues the guide, finishes on the client and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForResourceBuilding : AbsGuide
{

    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.ResourceBuilding)
        {
            guideController.CurGuide = this;
            guideController.CanGuide = false;
            GameManager.GetInstance().StartCoroutine(DoStep(2601));
        }
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2601)
        {
            guideController.FinishGuideOnServer(GuideType.ResourceBuilding);
        }
        else if (guideController.guidestep == 2603)
        {
            while (WarCenterPanel.GetInstance() == null)
            {
                yield return null;
            }
            WarCenterPanel.GetInstance().SetPosByType(WarCenterType.ResourceGuanka_Building);
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.ResourceBuilding));
            guideController.FinishGuideOnClient(GuideType.ResourceBuilding);
            guideController.CanGuide = true;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.ResourceBuilding;
    }
}
