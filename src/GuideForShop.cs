/*
 * Runs the shop guide for GuideType.Shop, starting at step 4101 and blocking other guides until it
 * ends. Judge reports completion to the server at 4101. At 4103 it removes the guide from the
 * pending list, calls FinishGuide and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForShop : AbsGuide
{
    Player player
    {
        get
        {
            // Fetched from GameManager on each access rather than cached.
            return GameManager.GetInstance().GetPlayer();
        }
    }

    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.Shop)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(4101));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Shop;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 4101)
        {
            guideController.FinishGuideOnServer(GuideType.Shop);
        }
        else if (guideController.guidestep == 4103)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Shop));
            guideController.FinishGuide(GuideType.Shop);
            guideController.CanGuide = true;
        }
        yield break;
    }
}
