/*
 * Identifies itself as GuideType.FightAgain2 and uses the base DoGuide; Judge completes without
 * acting.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class GuideForFightAgain2 : AbsGuide
{
    public override GuideType GetGuideType()
    {
        return GuideType.FightAgain2;
    }

    public override IEnumerator Judge(int step)
    {
        if (step == 1605)
        {
        }
        yield break;
    }
}
