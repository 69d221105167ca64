/*
 * Drives the captain-school guide. DoGuide makes this guide current. In the "IsLand" scene it
 * advances CurIndex through QueueInfo.steps until the entry there is 1802, starts that step as a
 * coroutine, and selects the first warship from GetWarshipList(true) in the ship-house controller.
 * In any other scene it defers to the base DoGuide.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForCaptain : AbsGuide
{
    /// <summary>
    /// 船舱控制器
    /// </summary>
    ShipHouseController shipHouseController
    {
        get
        {
            // Fetched from the current player on every access rather than cached; the explicit
            // cast throws if the handler is of another type.
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        }
    }
    /// <summary>
    /// 战舰控制器
    /// </summary>
    WarshipController warship
    {
        get
        {
            return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        }
    }


    public override void DoGuide(GuideType type)
    {
        guideController.CurGuide = this;
        if (type == GuideType.CaptainSchool)
        {
            string loadLevelName = Application.loadedLevelName;
            if (loadLevelName == "IsLand")
            {
                // Precondition: 1802 must occur in QueueInfo.steps at or after CurIndex, otherwise
                // the scan indexes past the end of the list and throws.
                int s = QueueInfo.steps[CurIndex];
                while (s != 1802)
                {
                    CurIndex++;
                    s = QueueInfo.steps[CurIndex];
                }
                // The selection that follows indexes [0], so it needs at least one warship in
                // GetWarshipList(true).
                GameManager.GetInstance().StartCoroutine(DoStep(1802));
                //船长研究室
                shipHouseController.curSelectShip = warship.GetWarshipList(true)[0];
            }
            else
            {
                base.DoGuide(type);
            }
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.CaptainSchool;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1809)
        {
        }
        yield break;
    }
}
