/*
 * Displays one RewardData in a reused slot. SetItemValue stores the data and calls Refresh, which
 * resets the decorations, fills in the name and count, then shows a big portrait for officers,
 * sailors and warships or the small icon for anything else. Each optional widget is checked before
 * use, so a prefab may leave any of them unassigned. SpringItem replaces Refresh and reads these
 * fields, which is why rewardData is protected. OnDetailed opens the detail tip for the same
 * reward info.
 */
using System;
using UnityEngine;

public class RewardItem : MonoBehaviour, IItemValue
{
    public UISprite sprBorder;

    public UISprite sprBorder2;

    public UILabel labName;

    public UIIcon bigIcon;

    public UIIcon icon;

    public UILabel labCount;

    public UISprite spriteType;

    public UISprite QSprite;

    public UIIcon CountryIcon;

    /// <summary>
    /// When null, the next Refresh hides the whole slot.
    /// </summary>
    protected RewardData rewardData;

    /// <summary>
    /// When true, the count is appended to the name and labCount is cleared; when false, the count
    /// goes to labCount alone.
    /// </summary>
    public bool isNameCount;

    /// <summary>
    /// The cast throws for anything other than a RewardData or null; null is accepted and hides the
    /// item.
    /// </summary>
    public void SetItemValue(object item)
    {
        rewardData = (RewardData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return rewardData;
    }

    public virtual void Refresh()
    {
        // Decorations are switched off and bigIcon is moved back to the origin first, because a
        // reused slot may still carry the sprites and offset set for its previous reward.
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
                    // Configured names hold a literal backslash-n, which becomes a real line break
                    // here; the count passes through Currency.ToChineseK before it is appended
                    // after "x".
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
                    labCount.text = "x" + Currency.ToChineseK(rewardData.rewardCount);
                }
            }
            // Officers, sailors and warships each get bigIcon at their own size and hide the small
            // icon; every other kind falls through to the small icon.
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
                    // Officer portraits sit 2 units lower and warships 6 higher; the reset at the
                    // top undoes these offsets for the next reward.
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
                    // The quality colour is put in front of whatever labName already holds,
                    // including the count when isNameCount is set.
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
                    // Warships are coloured by level rather than by quality.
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
                // For all other kinds, the small icon receives the raw reward info and bigIcon is
                // hidden.
                if (bigIcon != null)
                {
                    bigIcon.gameObject.SetActive(false);
                }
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
    /// Does nothing while no reward is set.
    /// </summary>
    public void OnDetailed()
    {
        if (rewardData != null)
        {
            object rewardInfo = rewardData.GetRewardInfo();
            TipManager.GetInstance().ShowAllGoodsDetailTip(rewardInfo);
        }
    }
}
