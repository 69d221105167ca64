/*
 * Runs the captain-skill guide. DoGuide makes this guide current and picks its entry step by
 * scene: on "IsLand" it bumps CurIndex by one and starts at 3902, skipping 3901; elsewhere it
 * starts at 3901. When the controller reaches step 3903, Judge selects the first warship from
 * GetWarshipList(true) that has a captain.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForCaptainSkill : AbsGuide
{
    //船舱控制器
    ShipHouseController shipHouseController
    {
        get
        {
            // Uses as, so a handler of another type gives null instead of throwing.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
    //战舰控制器
    WarshipController warship
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    public override void DoGuide(GuideType type)
    {
        if (type == GuideType.CaptianSkill)
        {
            guideController.CurGuide = this;
            string loadLevelName = Application.loadedLevelName;
            if (loadLevelName == "IsLand")
            {
                CurIndex++;
                GameManager.GetInstance().StartCoroutine(DoStep(3902));
            }
            else
            {
                GameManager.GetInstance().StartCoroutine(DoStep(3901));
            }
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.CaptianSkill;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 3903)
        {
            //船长研究室
            for (int i = 0; i < warship.GetWarshipList(true).Count; i++)
            {
                if (warship.GetWarshipList(true)[i].GetCaptain() != null)
                {
                    // The first ship with a captain wins; if no ship has one, curSelectShip keeps
                    // its previous value.
                    shipHouseController.curSelectShip = warship.GetWarshipList(true)[i];
                    break;
                }
            }
        }
        else if (guideController.guidestep == 3908)
        {

        }
        else if (guideController.guidestep == 3910)
        {
        }
        yield break;
    }
}
