/*
 * Shows the items needed to upgrade the selected sailor and, after an upgrade, the stat gains.
 * Refresh pairs SailorInfo's item id and count lists by index across the fixed upgradeFoodList
 * slots, then checks SailorController.isUpgraded. When the flag is false, every gain label is
 * blanked; when true, one middle pair or three pairs are filled from upgradeProperty by job type.
 * OnClick clears isUpgraded, so reopening shows no gains until the flag is set again.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 升级图标，在ShipHouse里用到.
/// </summary>
public class SailorUpgrade : MonoBehaviour
{

    public List<SailorUpgradeFoodItem> upgradeFoodList;

    public UILabel leftPropertyNameLab;
    public UILabel leftPropertyValueLab;

    public UILabel middlePropertyNameLab;
    public UILabel middlePropertyValueLab;

    public UILabel rightPropertyNameLab;
    public UILabel rightPropertyValueLab;

    public SailorItem sailorItem;
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }

    #region MonoBehaviour methods

    public void Init()
    {   

        
    }
    #endregion


    public void Refresh()
    {

        // With no sailor or info nothing is updated, so slots and labels keep their previous
        // contents.
        SailorData sailor = sailorController.currentSelectSailor;

        if (sailor != null && sailor.sailorInfo != null)
        {
            sailorItem.SetItemValue(sailor);
            List<ushort> needItemIdList = sailor.sailorInfo.GetNeedItemIdList();
            List<ushort> needItemNumList = sailor.sailorInfo.GetNeedItemNumList();
            for (int i = 0; i < upgradeFoodList.Count; i++)
            {
                // The count list is read at the same index as the id list, so it needs at least as
                // many entries.
                if (i < needItemIdList.Count)
                {
                    // The count goes in first because SetItemValue refreshes the slot, which
                    // prints the stored count.
                    upgradeFoodList[i].SetNeedCount(needItemNumList[i]);
                    upgradeFoodList[i].SetItemValue(ItemPool.GetBackPackInfo(needItemIdList[i]));
                }
                else
                {
                    // Surplus slots get null and show 0/0.
                    upgradeFoodList[i].SetItemValue(null);
                }
            }

            // Gains are only shown after an upgrade; the item slots above are filled either way.
            if (!sailorController.isUpgraded)
            {
                HideAllLab();
                return;
            }
            // Single-stat jobs use the middle pair and blank the sides, while officer and
            // boatswain jobs fill all three. A job type not listed leaves all labels as the last
            // Refresh set them.
            switch ((SailorPostType)sailor.sailorInfo.tinyTypeId)
            {
                case SailorPostType.PIERCING_GUNNER:
                    middlePropertyNameLab.text = "暴击";
                    // [00ff00] is an NGUI color tag, so the gain text shows in green.
                    middlePropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.crit;
                    HideLeftAndRightLab();
                    break;
                case SailorPostType.PRECISION_GUNNER:
                    middlePropertyNameLab.text = "命中";
                    middlePropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.hit;
                    HideLeftAndRightLab();
                    break;
                case SailorPostType.MAIN_GUNNER:
                    middlePropertyNameLab.text = "攻击";
                    // Attack is divided by 100 before the percent sign is added.
                    middlePropertyValueLab.text = "[00ff00]+" + (sailor.upgradeProperty.atk / 100) + "%";
                    HideLeftAndRightLab();
                    break;
                case SailorPostType.GUNNER_OFFICER_NOR:
                case SailorPostType.GUNNER_OFFICER_ATK:
                case SailorPostType.GUNNER_OFFICER_CRIT:
                    leftPropertyNameLab.text = "攻击";
                    middlePropertyNameLab.text = "暴击";
                    rightPropertyNameLab.text = "命中";
                    leftPropertyValueLab.text = "[00ff00]+" + (sailor.upgradeProperty.atk / 100) + "%";
                    middlePropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.crit;
                    rightPropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.hit;
                    break;
                case SailorPostType.SEAMAN:
                    middlePropertyNameLab.text = "抗暴";
                    middlePropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.resistCrit;
                    HideLeftAndRightLab();
                    break;
                case SailorPostType.HELMSMAN:
                    middlePropertyNameLab.text = "闪避";
                    middlePropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.dodge;
                    HideLeftAndRightLab();
                    break;
                case SailorPostType.MECHANIC:
                    middlePropertyNameLab.text = "装甲";
                    middlePropertyValueLab.text = "[00ff00]+" + (sailor.upgradeProperty.hpVolume / 100) + "%";
                    HideLeftAndRightLab();
                    break;
                case SailorPostType.BOATSWAIN_NOR:
                case SailorPostType.BOATSWAIN_HP:
                case SailorPostType.BOATSWAIN_DOGE:
                    leftPropertyNameLab.text = "装甲";
                    middlePropertyNameLab.text = "闪避";
                    rightPropertyNameLab.text = "抗暴";
                    leftPropertyValueLab.text = "[00ff00]+" + (sailor.upgradeProperty.hpVolume / 100) + "%";
                    middlePropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.dodge;
                    rightPropertyValueLab.text = "[00ff00]+" + sailor.upgradeProperty.resistCrit;
                    break;
            }
        }
    }

    #region 方法

    /// <summary>
    /// Clears only the side pairs, for jobs that show one stat in the middle.
    /// </summary>
    public void HideLeftAndRightLab()
    {
        leftPropertyNameLab.text = string.Empty;
        leftPropertyValueLab.text = string.Empty;
        rightPropertyNameLab.text = string.Empty;
        rightPropertyValueLab.text = string.Empty;
    }

    /// <summary>
    /// Clears all three pairs, used when no upgrade has happened.
    /// </summary>
    public void HideAllLab()
    {
        middlePropertyNameLab.text = string.Empty;
        middlePropertyValueLab.text = string.Empty;
        HideLeftAndRightLab();
    }
    #endregion

    void OnClick()
    {
        // The flag is cleared before hiding, so the next Refresh hides the gains.
        sailorController.isUpgraded = false;
        gameObject.SetActive(false);

    }
}
