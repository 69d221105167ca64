/*
 * Shows one recruited sailor as an icon tile: SetItemValue casts the item to SailorData, and
 * Refresh sets quality, icon, type and border from its sailorInfo. ShowDetail stores the sailor as
 * the sailor controller's current selection before the school panel shows details, so that panel
 * can read it.
 */
using UnityEngine;

public class SailorRecruitedItem : MonoBehaviour
{
    public UISprite sprSailorQuality;
    public UITexture icon;
    public UISprite bg;
    public UISprite spriteType;
    public GameObject flash;
    SailorData sailorData;
    bool isShowFlash;

    public void SetItemValue(object item)
    {
        // A null item keeps the previous sailor; any other type throws on the cast.
        if (item != null)
        {
            sailorData = (SailorData)item;
            Refresh();
        }
    }

    public object GetItemValue()
    {
        return sailorData;
    }

    public void ShowDetail()
    {
        sailorController.currentSelectSailor = sailorData;
        SchoolPanel.GetInstance().ShowSailorDetials();
    }

    public void Refresh()
    {
        if (sailorData != null)
        {
            sprSailorQuality.spriteName = sailorData.sailorInfo.GetQualitySpriteName();

            // A missing resource makes the as cast give null, leaving the texture empty.
            icon.mainTexture = Resources.Load(Config.SailorsIconPath + sailorData.sailorInfo.icon) as Texture;
            spriteType.spriteName = sailorData.sailorInfo.GetTinyTypeSpriteName();
            bg.spriteName = Config.GetBorderSpriteName(sailorData.sailorInfo.quality, false);

        }

        // The flash is hidden on every Refresh while isShowFlash is false.
        if (!isShowFlash)
        {
            HideFlash();
        }
    }
    public void ShowFlash()
    {
        if (flash)
            flash.SetActive(true);
    }

    public void HideFlash()
    {
        if (flash)
            flash.SetActive(false);
    }


    private SchoolHandler schoolController
    {
        get
        {
            return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
        }
    }

    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
}
