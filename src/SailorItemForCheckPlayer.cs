/*
 * One sailor slot in a player-detail view. With data it shows the icon, level, type sprite and
 * quality border. With null it shows the empty-slot marker and clears the sprites.
 */
using UnityEngine;

/// <summary>
/// 查看玩家详细信息的水手列表
/// </summary>
public class SailorItemForCheckPlayer : MonoBehaviour 
{
    public UIIcon icon;
    public UILabel label;
    public GameObject NoSalior;
    public UISprite spriteType;
    public UISprite spriteBg;
    public UISprite spritepj;

    public void SetValue(SailorData data)
    {
        if (data != null)
        {
            icon.gameObject.SetActive(true);
            label.gameObject.SetActive(true);
            NoSalior.SetActive(false);
            icon.SetIcon(data.sailorInfo); 
            label.text = "Lv." + data.sailorInfo.level;
            spriteType.spriteName = data.sailorInfo.GetTinyTypeSpriteName();
            spriteType.MakePixelPerfect();
            // The background and quality sprites are optional. Both are written only when spriteBg
            // is assigned, and spritepj is used alongside it.
            if (spriteBg)
            {
                spriteBg.spriteName = Config.GetBorderSpriteName((int)data.sailorInfo.quality);
                spritepj.spriteName = data.sailorInfo.GetQualitySpriteName();
            }
         
        }
        else
        {
            icon.gameObject.SetActive(false);
            label.gameObject.SetActive(false);
            NoSalior.SetActive(true);
            spriteType.spriteName = string.Empty;

            if (spriteBg)
            {
                // The empty slot uses the border for quality 1, with the second argument set to
                // true.
                spriteBg.spriteName = Config.GetBorderSpriteName(1,true);
                spritepj.spriteName = string.Empty;
            }
        }
    }
}
