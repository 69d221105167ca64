/*
 * Shows a captain's colored name, description, score and quality frame, and fills the embedded
 * portrait with no promotion stars at rank level 1. OnClose destroys the whole tip object.
 */
using UnityEngine;

/// <summary>
/// 船长信息提示
/// </summary>
public class CaptainTip : MonoBehaviour
{
    public UILabel labName;
    public UILabel labExplain;
    public UILabel labScore;
    public UISprite spriteQuality;
    public CaptainIcon captainIcon;

    public void Show(OfficerInfo info)
    {
        labName.text = Config.GetCaptainColor(info.quality) + info.name;
        labExplain.text = info.explain;
        labScore.text = info.captainScore.ToString();
        spriteQuality.spriteName = info.GetQualitySpriteName();
        captainIcon.SetValue(info, 0, 1);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
