/*
 * Runs the sailor guide only if no warship's first gunner-cabin position has state 2. In that case
 * it preselects a ship in the ship-house controller and starts step 4001. It prefers a ship with a
 * captain whose first position has state 1, then any ship whose first position has state 1.
 * Otherwise it finishes the guide at once. Judge reports server completion at 4001 and turns off
 * the ship-house captain toggle at 4003. At 4010 it dequeues the guide, finishes on the client and
 * re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForSailor : AbsGuide
{

    public override void DoGuide(GuideType type)
    {
        WarshipController warship = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        ShipHouseController shipHouseController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        bool allEmpty = true;
        // Every ship is scanned; a single ship with position state 2 is enough to skip the guide.
        foreach (var item in warship.GetWarshipList(false))
        {
            if (item.gunnerCabin.GetPositionStateList()[0] == 2)
            {
                allEmpty = false;
            }
        }
        if (allEmpty)
        {
            bool isFind = false;
            foreach (var item in warship.GetWarshipList(false))
            {
                if (item.GetCaptain() != null)
                {
                    if (item.gunnerCabin.GetPositionStateList()[0] == 1)
                    {
                        shipHouseController.curSelectShip = item;
                        isFind = true;
                        break;
                    }
                }
            }
            // If no ship has position state 1, curSelectShip keeps its previous value, but step
            // 4001 still starts.
            if (!isFind)
            {
                foreach (var item in warship.GetWarshipList(false))
                {
                    if (item.gunnerCabin.GetPositionStateList()[0] == 1)
                    {
                        shipHouseController.curSelectShip = item;
                        break;
                    }
                }
            }
            GameManager.GetInstance().StartCoroutine(DoStep(4001));
        }
        else
        {
            guideController.FinishGuide(GuideType.Sailor);
        }
        // CanGuide is cleared on both paths, including the one where the guide was finished
        // immediately.
        guideController.CanGuide = false;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 4001)
        {
            guideController.FinishGuideOnServer(GuideType.Sailor);
        }
        else if (guideController.guidestep == 4003)
        {
            ShipHousePanel.instance.toggleCaptain.value = false;
        }
        else if (guideController.guidestep == 4010)
        {
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.Sailor));
            guideController.FinishGuideOnClient(GuideType.Sailor);
            guideController.CanGuide = true;
        }
        yield break;
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Sailor;
    }
}
