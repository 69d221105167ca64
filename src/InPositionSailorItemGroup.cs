/*
 * Fills a fixed set of slot widgets with the crew of the warship currently selected in the
 * ship-house handler: two-slot gunner posts and three-slot seaman posts. Refresh repositions the
 * grid, then for each cabin walks the slot list by index, giving slot i the cabin's i-th position
 * state and its i-th sailor, or null once the sailors run out. A missing cabin is logged and
 * skipped, so the other cabin is still filled. ResetSailorButtons passes one button object down to
 * every slot of both kinds.
 */
using UnityEngine;
using System.Collections.Generic;

public class InPositionSailorItemGroup : MonoBehaviour
{
    /// <summary>
    /// 占三个格子的
    /// </summary>
    public List<SailorPostItem> seamanPostItemList;
    /// <summary>
    /// 占2个格子的   按位置排好的
    /// </summary>
    public List<SailorPostItem> gunnerPostItemList;

    public UIGrid grid;

    /// <summary>
    /// 初始化方法
    /// </summary>
    public void Init()
    {

    }

    /// <summary>
    /// 刷新方法
    /// </summary>
    public void Refresh()
    {
        grid.Reposition();

        AbsWarship warship = shipHouseController.curSelectShip;

        // With no ship selected the method stops after the grid reposition, and slots keep
        // whatever they showed before.
        if (warship == null) return;

        if (warship.gunnerCabin != null)
        {
            List<SailorData> sailorDataList = warship.gunnerCabin.GetSailorList();

            for (int i = 0; i < gunnerPostItemList.Count; i++)
            {
                // Indexes the cabin's position-state list by slot index, so it assumes that list
                // has at least as many entries as there are gunner slots.
                gunnerPostItemList[i].SetSailorTypeAndState(SailorType.GUNNER, warship.gunnerCabin.GetPositionStateList()[i]);

                // Slots past the end of the sailor list are cleared with null; e.g. 2 gunners and
                // 3 slots fill indices 0 and 1 and clear index 2.
                if (i < sailorDataList.Count)
                {
                    gunnerPostItemList[i].SetItemValue(sailorDataList[i]);
                }
                else
                {
                    gunnerPostItemList[i].SetItemValue(null);
                }
            }
        }
        else
        {
            // Only logs; the seaman cabin below is still processed.
            Debug.LogError("warship.gunnerCabin is null");
        }


        if (warship.seamanCabin != null)
        {
            List<SailorData> sailorDataList = warship.seamanCabin.GetSailorList();

            for (int i = 0; i < seamanPostItemList.Count; i++)
            {
                // Same pairing as the gunner loop: the seaman slot at index i takes position state
                // i and, if present, sailor i.
                seamanPostItemList[i].SetSailorTypeAndState(SailorType.SEAMAN, warship.seamanCabin.GetPositionStateList()[i]);

                if (i < sailorDataList.Count)
                {
                    seamanPostItemList[i].SetItemValue(sailorDataList[i]);
                }
                else
                {
                    seamanPostItemList[i].SetItemValue(null);
                }
            }
        }
        else
        {
            Debug.LogError("warship.seamanCabin is null");
        }    
    }

    public void ResetSailorButtons(GameObject button)
    {
        for (int i = 0; i < gunnerPostItemList.Count; i++)
        {
            gunnerPostItemList[i].ResetButtons(button);
        }

        for (int i = 0; i < seamanPostItemList.Count; i++)
        {
            seamanPostItemList[i].ResetButtons(button);
        }
    }

    /// <summary>
    /// Looked up through GameManager on every access; the `as` cast yields null if the handler is
    /// not a ShipHouseController.
    /// </summary>
    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
    
}
