/*
 * Shows a newly gained captain's coloured name, quality frame, icon with star and rank levels, and
 * quote, and shows the recruit marker only when isRecruit is set; OnClose destroys the popup.
 */
using UnityEngine;

/// <summary>
/// 获得船长的提示
/// </summary>
public class AddCaptainTip : MonoBehaviour
{
    public UILabel labName;
    public UISprite spriteQuality;
    public CaptainIcon captainIcon;
    public UILabel labSay;
    //招募所得时显示
    public GameObject recruitObj;

    private Officer captain;

    public void SetCaptain(Officer captain, bool isRecruit)
    {
        this.captain = captain;
        // The captain is stored before this check, so a null or info-less captain leaves every
        // widget, recruit marker included, as it was.
        if (captain == null || captain.officerInfo == null)
        {
            return;
        }
        labName.text = Config.GetCaptainColor(captain.officerInfo.quality) + captain.officerInfo.name;
        spriteQuality.spriteName = captain.officerInfo.GetQualitySpriteName();
        captainIcon.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv);
        labSay.text = captain.officerInfo.say;
        NGUITools.SetActive(recruitObj, isRecruit);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
