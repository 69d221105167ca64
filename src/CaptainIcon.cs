/*
 * Fills a captain portrait from an OfficerInfo: head image, quality frame, country flag, rank
 * badge and promotion star count. A null info blanks the frame, flag, badge and stars but keeps
 * the previous head image.
 */
using UnityEngine;

/// <summary>
/// 船长头像：头像、品质框、国旗、军衔与晋升星级
/// </summary>
public class CaptainIcon : MonoBehaviour
{
    public UIIcon HeadIcon;
    public UISprite spriteQuality;
    public UISprite spriteCountry;
    public UIIcon rankIcon;
    public UILabel labStar;

    //width/height 不大于0时保持头像原大小
    public void SetValue(OfficerInfo info, byte promotionStarlv, byte rankLv, int width = -1, int height = -1)
    {
        if (info == null)
        {
            spriteQuality.spriteName = string.Empty;
            spriteCountry.spriteName = string.Empty;
            NGUITools.SetActive(rankIcon.gameObject, false);
            labStar.text = string.Empty;
            return;
        }
        if (width > 0 && height > 0)
        {
            HeadIcon.SetIcon(Config.CaptainIconPath + info.icon, width, height);
        }
        else
        {
            HeadIcon.SetIcon(Config.CaptainIconPath + info.icon);
        }
        spriteQuality.spriteName = info.GetQualitySpriteName();
        spriteCountry.spriteName = OfficerPool.GetCountrySpriteName(info);
        CaptainRankInfo rankInfo = OfficerPool.GetCaptainRankInfo(rankLv, info.famousQuality);
        // Rank rows are looked up by rank level together with famousQuality; when none matches,
        // the badge object is hidden.
        NGUITools.SetActive(rankIcon.gameObject, rankInfo != null);
        if (rankInfo != null)
        {
            rankIcon.SetIcon(Config.CaptainRankPath + rankInfo.icon);
        }
        // A star level of 0 leaves the label empty instead of showing 0.
        labStar.text = promotionStarlv > 0 ? promotionStarlv.ToString() : string.Empty;
    }
}
