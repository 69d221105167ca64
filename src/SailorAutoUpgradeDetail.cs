/*
 * Reveals the auto-upgrade results stored in ShipHouseController one row at a time. Refresh starts
 * the ShowItem coroutine on GameManager only when results exist and no reveal is already running;
 * ShowItem fills and activates a preset row per result with a half-second pause between rows and
 * hides the unused rows. isShowItem is set for the length of the reveal, blocking both a second
 * reveal and closing the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SailorAutoUpgradeDetail : MonoBehaviour
{
    public UIGrid grid;
    public List<SailorAutoUpgradeItem> sailorAutoUpgradeItemList;

    private bool isShowItem = false;

    public void Refresh()
    {
        if (shipHouseController.sailorAutoUpgradeDataList.Count > 0 && isShowItem == false)
        {
            GameManager.GetInstance().StartCoroutine(ShowItem());
        }
    }

    public IEnumerator ShowItem()
    {
        isShowItem = true;

        // Holds a reference to the controller's list, not a copy, so a new reply arriving during
        // the reveal changes what later iterations read.
        List<SailorAutoUpgradeData> sailorDataListTemp = shipHouseController.sailorAutoUpgradeDataList;
        for (int i = 0; i < sailorAutoUpgradeItemList.Count; i++)
        {
            if (i < sailorDataListTemp.Count)
            {
                sailorAutoUpgradeItemList[i].gameObject.SetActive(true);
                sailorAutoUpgradeItemList[i].SetItemValue(sailorDataListTemp[i]);
                grid.Reposition();

                // Each shown row adds 0.5 s, e.g. 4 results finish after about 2 seconds; only
                // rows beyond the results are hidden without a wait.
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                sailorAutoUpgradeItemList[i].gameObject.SetActive(false);
            }
        }

        grid.Reposition();
        isShowItem = false;
        yield break;
    }

    public void OnCloseAutoUpgradeSailorDetail()
    {
        // Closing is ignored while rows are still being revealed.
        if (isShowItem)
            return;
        for (int i = 0; i < sailorAutoUpgradeItemList.Count; i++)
        {
            sailorAutoUpgradeItemList[i].gameObject.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}
