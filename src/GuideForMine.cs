/*
 * Runs the mine guide for GuideType.Mine: it becomes the current guide, starts at 1201 and blocks
 * other guides. At step 1202 Judge dequeues it, calls FinishGuide and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForMine : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
        if (type == GuideType.Mine)
        {
            guideController.CurGuide = this;
            GameManager.GetInstance().StartCoroutine(DoStep(1201));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Mine;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1202)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Mine));
            guideController.FinishGuide(GuideType.Mine);
            guideController.CanGuide = true;
        }
        yield break;
    }
}
