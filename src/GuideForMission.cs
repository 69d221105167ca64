/*
 * Runs the mission guide for GuideType.Mission: it becomes current and starts at 1301, or on
 * "IsLand" skips two queue entries and starts at 1303. Judge reports completion to the server at
 * 1304.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForMission : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.Mission)
        {
            guideController.CurGuide = this;
            string loadLevelName = Application.loadedLevelName;
            if (loadLevelName == "IsLand")
            {
                CurIndex += 2;
                GameManager.GetInstance().StartCoroutine(DoStep(1303));
            }
            else
            {
                GameManager.GetInstance().StartCoroutine(DoStep(1301));
            }
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Mission;
    }


    bool isSetNum;
    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1304)
        {

            guideController.FinishGuideOnServer(GuideType.Mission);
        }
        else if(guideController.guidestep == QueueInfo.steps[QueueInfo.steps.Count-1])
        {
            // Runs when the current step equals the last entry of QueueInfo.steps. Because 1304 is
            // tested first, it never runs at step 1304; an empty list throws on Count-1.
            GuideAction.GetInstance().ApplyGuideBox();
        }
        yield break;
    }
}
