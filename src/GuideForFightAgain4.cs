/*
 * Identifies itself as GuideType.FightAgain4 and relies entirely on base-class behaviour for
 * starting.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForFightAgain4 : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.FightAgain4;
    }

    public override IEnumerator Judge(int step)
    {
        yield break;
    }
}
