/*
 * Runs the warship-reform guide, started at 2901 only when the type is WarshipReform and that
 * function is open, with other guides blocked meanwhile. Judge reports completion to the server at
 * 2901. At 2905 it removes the guide from the pending list, calls FinishGuide and re-enables
 * guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForWarshipReform : AbsGuide
{

    public override void DoGuide(GuideType type)
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.WarShipReform);
        if (type == GuideType.WarshipReform && state == FunctionShieldState.Open)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(2901));
            guideController.CanGuide = false;
        }
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2901)
        {
            guideController.FinishGuideOnServer(GuideType.WarshipReform);
        }
        else if (guideController.guidestep == 2905)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.WarshipReform));
            guideController.FinishGuide(GuideType.WarshipReform);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.WarshipReform;
    }
}
