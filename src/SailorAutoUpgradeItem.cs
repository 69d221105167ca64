/*
 * Displays one auto-upgrade result row. SetItemValue casts the value to SailorAutoUpgradeData and
 * redraws; GetItemValue returns whatever was last set. The release channel decides whether the
 * critical marker or the labBangzi label is shown. The sailor name, old and new levels, critical
 * count and formatted cost come from the record, and the position label is picked from six config
 * strings by positionId (0–2) and the sailor's hugeTypeId (1 gunner, 2 seaman).
 */
using System;
using UnityEngine;

public class SailorAutoUpgradeItem : MonoBehaviour, IItemValue
{
    public UILabel labPosition;
    public UILabel labSailorName;
    public UILabel labOldLv;
    public UILabel labCurrentLv;
    public UILabel labCritical;
    public UILabel labUpgradeCost;

    public UILabel labBangzi;
    /// <summary>
    /// 暴击circtical
    /// </summary>
    public GameObject criticalObj;

    private SailorAutoUpgradeData sailorAutoUpgradeData;

    public void SetItemValue(System.Object item)
    {
        // The cast throws if the value passed is not a SailorAutoUpgradeData.
        sailorAutoUpgradeData = (SailorAutoUpgradeData)item;

        Refresh();
    }

    public System.Object GetItemValue()
    {
        return sailorAutoUpgradeData;
    }

    void Refresh()
    {
        // Exactly one of the two indicators is visible: labBangzi on this Android channel,
        // criticalObj everywhere else.
        if(AccountControl.Channel == ChannelType.Android_CyreVo)
        {
            criticalObj.SetActive(false);
            labBangzi.gameObject.SetActive(true);
        }
        else
        {
            criticalObj.SetActive(true);
            labBangzi.gameObject.SetActive(false);
        }

        // Each `sailor` access looks the sailor up again through the controller, so the name and
        // role reflect its current data.
        labSailorName.text = sailorAutoUpgradeData.sailor.sailorInfo.name;

        labOldLv.text = sailorAutoUpgradeData.oldLv.ToString();
        labCurrentLv.text = sailorAutoUpgradeData.currentLv.ToString();
        labCritical.text = sailorAutoUpgradeData.criticalNum.ToString();
        // The cost text comes from the player's ToChineseK formatting, not a plain ToString.
        labUpgradeCost.text = GameManager.GetInstance().GetPlayer().ToChineseK(sailorAutoUpgradeData.upgradeCost);

        // Picks the label by position and role; e.g. positionId 1 with hugeTypeId 2 uses
        // ConfigString[693]. Any other combination leaves the label's previous text in place.
        switch (sailorAutoUpgradeData.positionId)
        {
            case 0:
                if (sailorAutoUpgradeData.sailor.sailorInfo.hugeTypeId == 1)
                {
                    labPosition.text = Config.ConfigString[689];
                }
                else if (sailorAutoUpgradeData.sailor.sailorInfo.hugeTypeId == 2)
                {
                    labPosition.text = Config.ConfigString[692];
                }
                break;
            case 1:
                if (sailorAutoUpgradeData.sailor.sailorInfo.hugeTypeId == 1)
                {
                    labPosition.text = Config.ConfigString[690];
                }
                else if (sailorAutoUpgradeData.sailor.sailorInfo.hugeTypeId == 2)
                {
                    labPosition.text =Config.ConfigString[693];
                }
                break;
            case 2:
                if (sailorAutoUpgradeData.sailor.sailorInfo.hugeTypeId == 1)
                {
                    labPosition.text = Config.ConfigString[691];
                }
                else if (sailorAutoUpgradeData.sailor.sailorInfo.hugeTypeId == 2)
                {
                    labPosition.text = Config.ConfigString[694];
                }
                break;
        }
    }
}
