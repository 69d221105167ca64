/*
 * Runs the GeneralSoulShop guide, started at 2101 only when the requested type matches and the
 * CaptainShop function is open, with CanGuide cleared meanwhile. Judge reports completion to the
 * server at 2101. At 2104 it dequeues the guide, finishes it on the client and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForSoulShop : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CaptainShop);
        // A closed function leaves CanGuide unchanged.
        if (type == GuideType.GeneralSoulShop && state == FunctionShieldState.Open)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(2101));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.GeneralSoulShop;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2101)
        {
            guideController.FinishGuideOnServer(GuideType.GeneralSoulShop);
        }
        else if (guideController.guidestep == 2104)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.GeneralSoulShop));
            guideController.FinishGuideOnClient(GuideType.GeneralSoulShop);
            guideController.CanGuide = true;
        }
        yield break;
    }
}
