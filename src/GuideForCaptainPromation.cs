/*
 * Runs the captain-promotion guide, which starts at step 2201 only when the CaptainRank function
 * is open, and clears CanGuide so other guides wait. Judge acts on the controller's current step.
 * At 2201 it reports completion to the server. At 2204 it waits for the captain/sailor panel and
 * prepares its captain list. At 2205 it advances once the detail view is showing. At 2207 it
 * dequeues itself, finishes on the client and re-enables guiding.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuideForCaptainPromation : AbsGuide
{
    public override void DoGuide(GuideType type)
    {
        // The gate reads the CaptainRank open state; if the function is not open, nothing happens,
        // CanGuide included.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CaptainRank);
        if (type == GuideType.CaptainPromotion && state == FunctionShieldState.Open)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(2201));
            guideController.CanGuide = false;
        }
    }

    public override GuideType GetGuideType()
    {
        return GuideType.CaptainPromotion;
    }

    public override IEnumerator Judge(int step)
    {
        if (guideController.guidestep == 2201)
        {
            guideController.FinishGuideOnServer(GuideType.CaptainPromotion);
        }
        else if (guideController.guidestep == 2204)
        {
            // The panel may not exist yet when this step begins, so the loop polls once per frame,
            // with no timeout, until the singleton appears.
            while (ManagCaptainSailorPanel.GetInstance() == null)
            {
                yield return null;
            }
            ManagCaptainSailorPanel panel = ManagCaptainSailorPanel.GetInstance();
            UIItemListPool itemListPool = panel.captainList.GetItemPool();

            // All four toggles are set true before Refresh, so the rebuilt list reflects them; the
            // pool's first item is then stored as guide button 0.
            panel.captainList.toggleJAP.value = true;
            panel.captainList.toggleNAZI.value = true;
            panel.captainList.toggleUK.value = true;
            panel.captainList.toggleUS.value = true;

            panel.captainList.Refresh();
            // Requires the refreshed pool to hold at least one item.
            panel.GuideBtn_list[0] = itemListPool.GetItemList()[0];
        }
        else if (guideController.guidestep == 2205)
        {
            ManagCaptainSailorPanel panel = ManagCaptainSailorPanel.GetInstance();
            if (panel.captainOperateItem.detailObj.activeSelf)
            {
                // In a Unity coroutine, yielding a plain value such as 1 waits one frame; the step
                // then advances through whichever guide is current.
                yield return 1;
                if (guideController.CurGuide != null)
                {
                    guideController.CurGuide.DoNextStep();
                }
            }
        }
        else if (guideController.guidestep == 2207)
        {
            // Removal from Temp_GuideList comes before CanGuide is restored, so the queue no
            // longer holds this guide once guiding resumes.
            guideController.Temp_GuideList.Remove(guideController.GetGuideFromType(GuideType.CaptainPromotion));
            guideController.FinishGuideOnClient(GuideType.CaptainPromotion);
            guideController.CanGuide = true;
        }
    }
}
