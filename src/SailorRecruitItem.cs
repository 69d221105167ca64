/*
 * Shows one recruit slot, either a candidate SailorData or an empty look with the hire button,
 * plus a cabin label chosen by index. SetItemValue and SetIndex both call Refresh, so the display
 * reflects whichever of the two was set last. A click on a filled slot opens sailorDetailItem, and
 * OnHiring sends a hire request by info id through SchoolHandler.
 */
using UnityEngine;
/// <summary>
/// 水手招聘单项脚本.
/// </summary>
public class SailorRecruitItem : MonoBehaviour, IItemValue
{
    public UILabel labSailorName;
    public UISprite sprSailorQuality;
    public GameObject sprHired;
    public UITexture icon;
    public SailorDetailItem sailorDetailItem;
    public UISprite Bg;
    public GameObject Btn_Hire;
    public UILabel labCabinName;
    public UISprite spriteType;

    public GameObject Btn_HireForGuide;  //引导招聘按钮

    private SailorData sailorData;

    /// <summary>
    /// Values 0 to 5 pick config strings 689 to 694 in order, e.g. 3 gives 692; any other value
    /// leaves labCabinName unchanged.
    /// </summary>
    private int index;

     public CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }
    #region MonoBehaviour methods

    public void SetItemValue(System.Object item)
    {
        sailorData = (SailorData)item;
        Refresh();
    }
    /// <summary>
    /// Passing null runs the empty branch of Refresh: texts are cleared, and the hired mark and
    /// hire button are shown.
    /// </summary>
    public void SetItemValueNull()
    {
        SetItemValue(null);
    }
    public object GetItemValue()
    {
        return sailorData;
    }
    #endregion

    public void Refresh()
    {
        if (sailorData != null && sailorData.sailorInfo != null)
        {
            sprHired.SetActive(false);
            labSailorName.text = sailorData.sailorInfo.name;
            sprSailorQuality.spriteName = sailorData.sailorInfo.GetQualitySpriteName();
            icon.mainTexture = Resources.Load(Config.SailorsIconPath + sailorData.sailorInfo.icon) as Texture;
            Btn_Hire.SetActive(false);
            // Every Refresh with data sets the job badge and resizes it to its sprite's native
            // size.
            spriteType.spriteName = (sailorData.sailorInfo).GetTinyTypeSpriteName();
            spriteType.MakePixelPerfect ();
            Bg.spriteName = Config.GetBorderSpriteName(sailorData.sailorInfo.quality);
        }
        else
        {
            labSailorName.text = string.Empty;
            sprSailorQuality.spriteName = null;
            icon.mainTexture = null ;
            sprHired.SetActive(true);
            Btn_Hire.SetActive(true);
            // The empty look uses the border for quality 0, unlike SailorItem, which uses 1.
            Bg.spriteName = Config.GetBorderSpriteName(0);
            spriteType.spriteName = string.Empty;
        }

        switch (index)
        {
            case 0:
                labCabinName.text = Config.ConfigString[689];
                break;
            case 1:
                labCabinName.text = Config.ConfigString[690];
                break;
            case 2:
                labCabinName.text = Config.ConfigString[691];
                break;
            case 3:
                labCabinName.text = Config.ConfigString[692];
                break;
            case 4:
                labCabinName.text = Config.ConfigString[693];
                break;
            case 5:
                labCabinName.text = Config.ConfigString[694];
                break;

        }

    }

    /// <summary>
    /// 雇佣.
    /// </summary>
    public void OnHiring()
    {
       
        // Only infoId is checked, not sailorInfo; a zero id or missing data sends nothing.
        if (sailorData == null || sailorData.infoId == 0)
        {
            return;
        }

            SendOnHiring();



    }

    public void SendOnHiring()
    {
            // Has no guard of its own, so a direct call needs non-null sailorData.
            schoolController.ApplyHiringSailor((ushort)sailorData.infoId);
    }

    /// <summary>
    /// 显示.
    /// </summary>
    void OnClick()
    {
        // Details open only for slots whose data and info are both present.
        if (sailorData != null && sailorData.sailorInfo != null)
        {
            sailorDetailItem.SetRecruitDetial(sailorData);
            sailorDetailItem.gameObject.SetActive(true);
        }
    }

    public void SetIndex(int index)
    {
        this.index = index;

        Refresh();
    }
    SchoolHandler schoolController
    {
                get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        }
    }
}
