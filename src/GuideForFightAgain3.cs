/*
 * Identifies itself as GuideType.FightAgain3, is started through the base DoGuide, and its Judge
 * completes without acting.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForFightAgain3 : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.FightAgain3;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 5203)
        {
        }
        yield break;
    }
}
