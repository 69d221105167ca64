/*
 * Grid cell for one medal; it shows the level, icon and a border or tint that depends on whether
 * the medal is worn, unlocked or locked, and when clicked it opens the detail view for that medal.
 */
using UnityEngine;

/// <summary>
/// 勋章item
/// </summary>
public class MedalItem : MonoBehaviour, IItemValue
{
    public UILabel labMedalLv;//勋章等级
    public UISprite sprBorder;//边框
    public UIIcon icon;//勋章实际内容（根据勋章图标与品质加载相应的96*96图片）
    public GameObject wearingObj;//佩戴标记
    public UITexture texture;//详情面板
    Medals medals;

    public void SetItemValue(object item)
    {
        medals = (Medals)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return medals;
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    void Refresh()
    {
        if (medals != null)
        {
            // A level of 0 leaves the label empty instead of showing "Lv0".
            labMedalLv.text = medals.level > 0 ? "Lv" + medals.level.ToString() : string.Empty;
            icon.SetIcon(medals.medalInfo);
            // Worn is checked before unlocked; the worn and unlocked-but-not-worn cases look alike
            // apart from the worn marker.
            if (medals.IsWearingMedal)
            {
                wearingObj.SetActive(true);
                sprBorder.spriteName = medals.medalInfo.GetBorderSpriteName();
                texture.color = Color.white;
            }
            else
            {
                wearingObj.SetActive(false);
                if (medals.IsUnlockMedal)
                {
                    sprBorder.spriteName = medals.medalInfo.GetBorderSpriteName();
                    texture.color = Color.white;
                }
                else
                {
                    sprBorder.spriteName = "xunzhang_zsd_4";
                    // Locked medals get the fixed default border and a tint in place of white.
                    texture.color = new Color(0f, 1f, 1f);
                }
            }
        }
    }

    public void OnShowDetail()
    {
        // The selection must be stored before ShowMedalDetail, because MedalDetail.Refresh reads
        // selectMedal.
        medalController.selectMedal = medals;
        MedalPanel medalPanel = PanelManager.GetInstance().GetPanel(Config.MedalPanel) as MedalPanel;
        if (medalPanel != null)
        {
            medalPanel.ShowMedalDetail();
        }
    }

    MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }
}
