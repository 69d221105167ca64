/*
 * Spring festival variant of RewardItem. Its Refresh differs only in the separate count label,
 * which shows how many of the reward item the player owns against how many are needed, read from
 * the backpack handler. The reset, border, name colouring and choice between big and small icon
 * follow the same steps as the base class. SpringFestivalItem uses it for both the input slots and
 * the final reward.
 */
using System;
using UnityEngine;

public class SpringItem : RewardItem
{
    /// <summary>
    /// Replaces the base Refresh entirely and never calls it, so changes to RewardItem.Refresh do
    /// not reach this class.
    /// </summary>
    public override void Refresh()
    {
        // Clears the decorations and bigIcon offset left over from the previous reward, since
        // slots are reused across rows.
        if (spriteType != null)
        {
            spriteType.spriteName = string.Empty;
        }
        if (spriteType)
        {
            NGUITools.SetActive(spriteType.gameObject, false);
        }
        if (QSprite)
        {
            NGUITools.SetActive(QSprite.gameObject, false);
        }
        if (CountryIcon)
        {
            NGUITools.SetActive(CountryIcon.gameObject, false);
        }
        if (bigIcon != null)
        {
            bigIcon.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        // A null reward hides the whole slot in the else branch below.
        if (rewardData != null)
        {
            base.gameObject.SetActive(true);
            string text = rewardData.rewardName;
            if (sprBorder != null)
            {
                sprBorder.spriteName = rewardData.GetActivityBorder();
                sprBorder.MakePixelPerfect();
            }
            if (sprBorder2 != null)
            {
                sprBorder2.spriteName = rewardData.GetActivityBorder();
            }
            if (isNameCount)
            {
                if (labName)
                {
                    // With isNameCount set, the owned amount is not shown at all; only the
                    // required count follows the name.
                    labName.text = text.Replace("\\n", "\n") + "x" + Currency.ToChineseK(rewardData.rewardCount);
                }
                if (labCount != null)
                {
                    labCount.text = string.Empty;
                }
            }
            else
            {
                if (labName)
                {
                    labName.text = text.Replace("\\n", "\n");
                }
                if (labCount != null)
                {
                    // The owned amount comes from the backpack by reward id: owning 3 of a
                    // required 5 gives "3/5", and an item the backpack has no entry for gives
                    // "0/5".
                    int num;
                    if (backpackController.GetData(rewardData.rewardId) != null)
                    {
                        num = backpackController.GetData(rewardData.rewardId).num;
                    }
                    else
                    {
                        num = 0;
                    }
                    labCount.text = num + "/" + Currency.ToChineseK(rewardData.rewardCount);
                }
            }
            // Uses the same kind dispatch as RewardItem: officers, sailors and warships draw
            // bigIcon at their own size and offset, and everything else uses the small icon.
            object rewardInfo = rewardData.GetRewardInfo();
            if (rewardInfo is OfficerInfo)
            {
                OfficerInfo officerInfo = (OfficerInfo)rewardInfo;
                if (icon != null)
                {
                    icon.gameObject.SetActive(false);
                }
                if (bigIcon != null)
                {
                    bigIcon.gameObject.SetActive(true);
                    // Officers are drawn 2 units lower; the reset at the top moves the icon back
                    // for the next reward.
                    bigIcon.transform.localPosition = new Vector3(0f, -2f, 0f);
                    bigIcon.SetIcon(officerInfo, 90, 90);
                }
                if (QSprite)
                {
                    QSprite.spriteName = officerInfo.GetQualitySpriteName();
                    NGUITools.SetActive(QSprite.gameObject, true);
                }
                if (CountryIcon)
                {
                    NGUITools.SetActive(CountryIcon.gameObject, true);
                    CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(officerInfo.nationality));
                }
                if (labName != null)
                {
                    labName.text = Config.GetCaptainColor(officerInfo.quality) + labName.text;
                }
            }
            else if (rewardInfo is SailorInfo)
            {
                SailorInfo sailorInfo = (SailorInfo)rewardInfo;
                if (icon != null)
                {
                    icon.gameObject.SetActive(false);
                }
                if (bigIcon != null)
                {
                    bigIcon.gameObject.SetActive(true);
                    // Sailors keep bigIcon at the origin but add their type sprite below.
                    bigIcon.SetIcon(sailorInfo, 98, 98);
                }
                if (spriteType != null)
                {
                    NGUITools.SetActive(spriteType.gameObject, true);
                    spriteType.spriteName = sailorInfo.GetTinyTypeSpriteName();
                    spriteType.MakePixelPerfect();
                }
                if (QSprite)
                {
                    QSprite.spriteName = sailorInfo.GetQualitySpriteName();
                    NGUITools.SetActive(QSprite.gameObject, true);
                }
                if (labName)
                {
                    labName.text = Config.GetCaptainColor(sailorInfo.quality) + labName.text;
                }
            }
            else if (rewardInfo is WarshipInfo)
            {
                WarshipInfo warshipInfo = (WarshipInfo)rewardInfo;
                if (labName)
                {
                    labName.text = Config.GetColorFormLv(warshipInfo.lv) + labName.text;
                }
                if (CountryIcon)
                {
                    NGUITools.SetActive(CountryIcon.gameObject, true);
                    CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName((int)warshipInfo.nationality));
                }
                if (bigIcon != null)
                {
                    bigIcon.transform.localPosition = new Vector3(0f, 6f, 0f);
                    bigIcon.gameObject.SetActive(true);
                    // Warships use a wider 136 by 100 icon, 6 units higher.
                    bigIcon.SetIcon(warshipInfo, 136, 100);
                }
                if (icon != null)
                {
                    icon.gameObject.SetActive(false);
                }
            }
            else
            {
                if (rewardInfo is BackpackInfo)
                {
                    BackpackInfo backpackInfo = (BackpackInfo)rewardInfo;
                }
                else if (rewardInfo is WarshipInfo)
                {
                    WarshipInfo warshipInfo2 = (WarshipInfo)rewardInfo;
                    if (labName)
                    {
                        labName.text = Config.GetColorFormLv(warshipInfo2.lv) + labName.text;
                    }
                    if (CountryIcon)
                    {
                        NGUITools.SetActive(CountryIcon.gameObject, true);
                        CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName((int)warshipInfo2.nationality));
                    }
                }
                else if (rewardInfo is VipRewardInfo)
                {
                    if (labCount != null)
                    {
                        labCount.text = string.Empty;
                    }
                }
                else if (rewardInfo is Currency)
                {
                    Currency currency = (Currency)rewardInfo;
                }
                if (bigIcon != null)
                {
                    bigIcon.gameObject.SetActive(false);
                }
                // Every kind not handled above gets the small icon with the raw reward info.
                if (icon != null)
                {
                    icon.gameObject.SetActive(true);
                    icon.SetIcon(rewardInfo);
                }
            }
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Looked up from the current player on every access, so the two GetData calls above each go
    /// through it.
    /// </summary>
    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
}
