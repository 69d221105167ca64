/*
 * Drives the Guanka guide, which has no DoGuide override, so the base class starts it. At step
 * 1001 Judge polls once per second until BuildViewManager reports FinishInit. It then sets the
 * plot controller's CurPlotId to 3 and polls once per second until PlayerPanel.instance.gameObject
 * is not null. Each handler property fetches a fresh handler from the current player on every
 * access.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForGuanka : AbsGuide
{
    Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }
    //船舱控制器
    ShipHouseController shipHouseController
    {
        get
        {
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        }
    }
    //战舰控制器
    WarshipController warship
    {
        get
        {
            return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        }
    }
    //剧情控制器
    PlotController plot
    {
        get
        {
            return (PlotController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT);
        }
    }
    //建筑控制器
    ConstructionController builController
    {
        get
        {
            return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.Guanka;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 1001)
        {
            while (!BuildViewManager.GetInstance().FinishInit)
            {
                // WaitForSeconds uses scaled time, so this poll stalls while Time.timeScale is 0.
                yield return new WaitForSeconds(1f);
            }
            plot.CurPlotId = 3;
            // Only gameObject is polled; PlayerPanel.instance itself must already be set, or the
            // access throws.
            while (PlayerPanel.instance.gameObject == null)
            {
                yield return new WaitForSeconds(1f);
            }
        }
        else if (guideController.guidestep == 1004)
        {
        }
        else if (guideController.guidestep == 1005)
        {
        }
        else if (guideController.guidestep == 1007)
        {
        }
    }

    /// <summary>
    /// Repeats the same once-per-second FinishInit poll as step 1001, as a standalone coroutine.
    /// </summary>
    IEnumerator WaitInit()
    {
        while (!BuildViewManager.GetInstance().FinishInit)
        {
            yield return new WaitForSeconds(1f);
        }
    }
}
