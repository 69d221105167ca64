/*
 * Runs the fifth fight-again guide. DoGuide makes it current. On "IsLand" it starts at 5401; in
 * any other scene it skips two queue entries with CurIndex and starts at 5403. When Judge gets
 * step 5403 and the current scene's first box state equals 2, it waits a frame, skips four more
 * entries and jumps to step 5407.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForFightAgain5 : AbsGuide
{
    GuankaController guankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        }
    }

    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.FightAgain5)
        {
            guideController.CurGuide = this;
            string loadLevelName = Application.loadedLevelName;
            if (loadLevelName == "IsLand")
            {
                GameManager.GetInstance().StartCoroutine(DoStep(5401)); 
            }
            else
            {
                CurIndex += 2;
                GameManager.GetInstance().StartCoroutine(DoStep(5403));
            }
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.FightAgain5;
    }

    public override IEnumerator Judge(int step)
    {
        if (step == 5403)
        {
            // Tests the step argument, not guideController.guidestep, and requires BoxStateList to
            // hold an element; any value other than 2 leaves the sequence unchanged.
            if (guankaController.CurrentSceneInfo.BoxStateList[0] == 2)
            {
                yield return 1;
                CurIndex+=4;
                GameManager.GetInstance().StartCoroutine(DoStep(5407));
            }
        }
        else if (step == 5409)
        {
        }
    }
}
