/*
 * Runs the ship-house guide: DoGuide makes it current and starts at 1901, or on "IsLand" skips one
 * queue entry and starts at 1902. At step 1905 Judge checks the second blueprint in ship_list. If
 * it is DEVELOPING, Judge waits a frame and advances the current guide one step. If it is
 * DEVELOPED, Judge waits a frame, skips one extra queue entry and advances this guide.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForShipHouse : AbsGuide
{
    ShipBluePrintsController bluePrintsController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        }
    }

    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.ShipHouse)
        {
            guideController.CurGuide = this;
            string loadLevelName = Application.loadedLevelName;
            if (loadLevelName == "IsLand")
            {
                CurIndex += 1;
                GameManager.GetInstance().StartCoroutine(DoStep(1902));
            }
            else
            {
                GameManager.GetInstance().StartCoroutine(DoStep(1901));
            }
        }
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1905)
        {
            // Index 1 requires at least two blueprints; any other state does nothing here.
            if (bluePrintsController.ship_list[1].state == BluePrintState.DEVELOPING)
            {
                yield return 1;
                if (guideController.CurGuide != null)
                {
                    guideController.CurGuide.DoNextStep();
                }
            }
            else if (bluePrintsController.ship_list[1].state == BluePrintState.DEVELOPED)
            {
                yield return 1;
                CurIndex++;
                DoNextStep();
            }
        }
        else if (step == 1909)
        {
        }
        else if (step == 1918)
        {
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.ShipHouse;
    }
}
