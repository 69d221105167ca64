/*
 * Shows the selected sailor's stats and upgrade rows for resetting upgrades, and sends the reset
 * request. Refresh reads SailorController.currentSelectSailor. Update copies resetUpgradeCost into
 * costDiamond each frame, so the zero set in Refresh lasts at most until the next frame.
 * OnResetUpgrade turns the four toggles into property codes 2 to 5.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 水手重置升级单项脚本.
/// </summary>
public class SailorResetUpgradeItem : MonoBehaviour
{
    public SailorItem sailorItem;//世族显示的头像

    public UILabel labAtkHpName;
    public UILabel labCritName;
    public UILabel labHitDogeName;

    public UILabel labAtkHpValue;
    public UILabel labCritValue;
    public UILabel labHitDogeValue;

    public List<SailorUpgradeProperty> sailorUpgradePropList;

    public UINum costDiamond;

    public UIToggle toggle1;
    public UIToggle toggle2;
    public UIToggle toggle3;
    public UIToggle toggle4;

    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
    void Update()
    {
        costDiamond.num = sailorController.resetUpgradeCost;
    }


    public void Refresh()
    {
        // No null check: a sailor with info must be selected before Refresh.
        SailorData sailor = sailorController.currentSelectSailor;

        sailorItem.SetItemValue(sailor);
        costDiamond.num = 0 ;

        // Huge type 1 and 2 choose different label sets; any other value leaves the labels from
        // before.
        if (sailor.sailorInfo.hugeTypeId == 1)
        {
            labAtkHpName.text = Config.ConfigString[147];
            labCritName.text = Config.ConfigString[148];
            labHitDogeName.text = Config.ConfigString[149];

            // Integer division truncates: atk 1550 shows 15%.
            labAtkHpValue.text = sailor.sailorInfo.atk/100 +"%";
            labCritValue.text = sailor.sailorInfo.crit.ToString();
            labHitDogeValue.text = sailor.sailorInfo.hit.ToString();
        }
        else if (sailor.sailorInfo.hugeTypeId == 2)
        {
            labAtkHpName.text = Config.ConfigString[150];
            labCritName.text = Config.ConfigString[151];
            labHitDogeName.text = Config.ConfigString[152];

            labAtkHpValue.text = sailor.sailorInfo.hpVolume/100 + "%";
            labCritValue.text = sailor.sailorInfo.resistCrit.ToString();
            labHitDogeValue.text = sailor.sailorInfo.dodge.ToString();
        }

        // Rows beyond the upgrade table are disabled; e.g. five rows and a table of 3 enable rows
        // 0 to 2 with indexes 1 to 3.
        for (int i = 0; i < sailorUpgradePropList.Count; i++)
        {
            if (i < sailor.GetUpgradePropTable().Count)
            {
                sailorUpgradePropList[i].UsingEnabled(true);
                sailorUpgradePropList[i].SetIndex(i + 1);
                sailorUpgradePropList[i].SetItemValue(sailor);
            }
            else
            {
                sailorUpgradePropList[i].UsingEnabled(false);
            }
        }

    }

    void OnClick()
    {
        gameObject.SetActive(false);
    }

    public void OnResetUpgrade()
    {
        // An empty list is still sent when no toggle is on.
        List<int> properties = new List<int>();
        if (toggle1.value)
        {
            properties.Add(2);
        }
        if (toggle2.value)
        {
            properties.Add(3);
        }
        if (toggle3.value)
        {
            properties.Add(4);
        }
        if (toggle4.value)
        {
            properties.Add(5);
        }
        sailorController.ApplyResetUpgrade(properties);
    }
}
