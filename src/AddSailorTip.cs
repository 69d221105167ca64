/*
 * Shows a newly gained sailor's name, quality and type sprites, and an icon texture loaded from
 * Resources by path; OnClose destroys the popup.
 */
using UnityEngine;

/// <summary>
/// 获得水手的提示
/// </summary>
public class AddSailorTip : MonoBehaviour
{
    public UILabel labName;
    public UISprite sprQuality;
    public UISprite spriteType;
    public UITexture icon;

    public void SetSailor(SailorData sailor)
    {
        if (sailor == null || sailor.sailorInfo == null)
        {
            return;
        }
        labName.text = sailor.sailorInfo.name;
        sprQuality.spriteName = sailor.sailorInfo.GetQualitySpriteName();
        spriteType.spriteName = sailor.sailorInfo.GetTinyTypeSpriteName();
        // Resources.Load returns null for a missing path, and the as-cast then leaves the texture
        // null instead of throwing.
        icon.mainTexture = Resources.Load(Config.SailorsIconPath + sailor.sailorInfo.icon) as Texture;
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
