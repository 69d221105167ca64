/*
 * Shows one cabin position on the selected ship through a wrapped SailorItem and opens the sailor
 * list for it. SetSailorTypeAndState must run before SetItemValue, which hands the stored state to
 * the SailorItem before it refreshes and then recomputes the red dot. OnShowSailorList stores this
 * slot's sailor and positionIndex in SailorController, which SailorItem.OnChangeSailor later reads
 * back.
 */
using UnityEngine;
using System.Collections.Generic;

public class SailorPostItem : MonoBehaviour,IItemValue
{
    private SailorType sailorType;
    public SailorPostType sailorPostType;
    public SailorItem sailorItem;
    /// <summary>
    /// Indexes the cabin's position state list and becomes the controller's currentSelectIndex, so
    /// it must lie within that list.
    /// </summary>
    public byte positionIndex = 0;
    private SailorData sailorData;
    private byte positionState;

    public void SetItemValue(object item)
    {
        sailorData = (SailorData)item;
        // Set before SetItemValue because the SailorItem's Refresh reads the state for its empty
        // look.
        sailorItem.SetPositionState(positionState);
        sailorItem.SetItemValue(item);

        if (sailorItem.Red_LevelUp)
        {
            // Cleared after the SailorItem set it, so only the two checks below decide the dot.
            sailorItem.Red_LevelUp.SetActive(false);
            // Reads shipHouseController.curSelectShip without a null check, so a ship must be
            // selected whenever state 1 is passed.
            if (positionState == 1)
            {
                WarshipCabin gunnerCabin = shipHouseController.curSelectShip.gunnerCabin;
                WarshipCabin seamanCabin = shipHouseController.curSelectShip.seamanCabin;
                if (sailorType == SailorType.GUNNER)
                {
                    // The dot lights when the cabin marks this position as 1 and at least one
                    // fitting sailor without a ship exists, e.g. state list [1,0] with index 0 and
                    // two free gunners.
                    if (gunnerCabin.GetPositionStateList()[positionIndex] == 1)
                    {
                        List<SailorData> freeSailor = sailorController.GetFitSailorListNoShip(gunnerCabin.cabinType, gunnerCabin.GetSailorPostTypeByIndex(positionIndex));
                        if (freeSailor.Count > 0)
                        {
                            sailorItem.Red_LevelUp.SetActive(true);
                        }
                    }
                }
                if (sailorType == SailorType.SEAMAN)
                {
                    if (seamanCabin.GetPositionStateList()[positionIndex] == 1)
                    {
                        List<SailorData> freeSailor = sailorController.GetFitSailorListNoShip(seamanCabin.cabinType, seamanCabin.GetSailorPostTypeByIndex(positionIndex));
                        if (freeSailor.Count > 0)
                        {
                            sailorItem.Red_LevelUp.SetActive(true);
                        }
                    }

                }

            }
            // This can only turn the dot on, so either an open slot with free sailors or a sailor
            // able to level up shows it.
            if (sailorData != null && sailorData.sailorInfo != null && sailorItem.Red_LevelUp)
            {
                if (sailorData.CanLvUp())
                {
                    sailorItem.Red_LevelUp.SetActive(true);
                }
            }
        }
    }

    public object GetItemValue()
    {
        return sailorData;
    }

    public void SetSailorTypeAndState(SailorType tSailorType, byte positionState)
    {
        sailorType = tSailorType;
        this.positionState = positionState;
    }


    /// <summary>
    /// 查看水手详情.
    /// </summary>
    public void OnShowSailorDitails()
    {
        // Stores the selection only when the ShipHouse panel exists, active or not; nothing is
        // shown from here.
        if (sailorData != null && sailorData.sailorInfo != null)
        {
            ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
            if (shipHousePanel != null)
            {
                sailorController.currentSelectSailor = sailorData;
            }
        }
  

    }

    /// <summary>
    /// 选择水手.
    /// </summary>
    public void OnShowSailorList()
    {
        AbsWarship curSelectShip = shipHouseController.curSelectShip;
        if (curSelectShip != null)
        {

            // A position whose state is 0 ignores the click; with no selected ship the check is
            // skipped and the list still opens.
            if (sailorType == SailorType.GUNNER)
            {
                if (curSelectShip.gunnerCabin.GetPositionStateList()[positionIndex] == 0)
                {
                    return;
                }
            }
            else if (sailorType == SailorType.SEAMAN)
            {
                if (curSelectShip.seamanCabin.GetPositionStateList()[positionIndex] == 0)
                {
                    return;
                }
            }


        }
        ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        if (shipHousePanel != null)
        {
            // Both are stored before ShowSailors so the list's items can read the target slot and
            // its current sailor.
            sailorController.selectPositionSailor = sailorData;
            sailorController.currentSelectIndex = positionIndex;
            shipHousePanel.ShowSailors(sailorType, sailorPostType);
        }
    }

    public void ResetButtons(GameObject btn)
    {
    }

    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}
