/*
 * Shows one blueprint entry and its available action. Refresh chooses among build, develop,
 * convert and a disabled-convert marker from the flags on WarshipConvertData, and it plays a
 * one-time highlight when the controller's lightBlueMapId matches this entry. The action buttons
 * forward to ManagerBlueMapPanel or ask the controller to develop the blueprint.
 */
using UnityEngine;
using System.Collections;

public class FactoryBlueMapItem : MonoBehaviour, IItemValue
{
    public UIIcon shipIcon;
    public UILabel labShipName;
    public UILabel labCostPage;
    public UISprite spritePage;
    public GameObject buttonBuild;
    public GameObject buttonConvert;
    public GameObject disConvertObj;
    public GameObject haveObj;
    public GameObject goldBorder;
    public GameObject costObj;
    public GameObject buttonDev;
    public Animation lightAni;

    private WarshipConvertData warshipConvertData;

    public void SetItemValue(object item)
    {
        warshipConvertData = (WarshipConvertData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return warshipConvertData;
    }

    public void Refresh()
    {
        // The controller id is cleared to 0 before the highlight starts, so the Refresh that
        // LightBlueMap calls at the end does not start it again.
        if (shipFactoryController.lightBlueMapId == warshipConvertData.blueMapId)
        {
            shipFactoryController.lightBlueMapId = 0;
            StartCoroutine(LightBlueMap());
        }

        WarshipInfo warshipInfo = WarshipPool.GetWarshipInfo(warshipConvertData.warshipConvertInfo.warshipId);
        shipIcon.SetIcon(warshipInfo);

        labShipName.text = Config.GetColorFormLv(warshipInfo.lv) + warshipInfo.chineseName;
        labCostPage.text = warshipConvertData.warshipConvertInfo.needPageNum.ToString();
        spritePage.spriteName = warshipConvertData.warshipConvertInfo.GetPageSpriteName();

        // An owned blueprint shows the gold border, plus either the build button when it can be
        // built or the owned marker otherwise, and hides all convert and develop controls.
        if (warshipConvertData.IsHave)
        {
            goldBorder.SetActive(true);

            if (warshipConvertData.IsCanBuild)
            {
                haveObj.SetActive(false);
                buttonBuild.SetActive(true);
            }
            else
            {
                haveObj.SetActive(true);
                buttonBuild.SetActive(false);
            }

            costObj.SetActive(false);
            buttonConvert.SetActive(false);
            disConvertObj.SetActive(false);
            buttonDev.SetActive(false);
        }
        else if (warshipConvertData.IsCanDev)
        {
            buttonDev.SetActive(true);
            haveObj.SetActive(false);
            buttonConvert.SetActive(false);
            disConvertObj.SetActive(false);
            goldBorder.SetActive(false);
            costObj.SetActive(false);
            buttonBuild.SetActive(false);
        }
        else
        {
            // Otherwise the cost is shown, with either the convert button or the disabled-convert
            // marker, depending on IsCanVoncert.
            if (warshipConvertData.IsCanVoncert)
            {
                buttonConvert.SetActive(true);
                costObj.SetActive(true);
                haveObj.SetActive(false);
                buttonBuild.SetActive(false);
                disConvertObj.SetActive(false);
                goldBorder.SetActive(false);
                buttonDev.SetActive(false);
            }
            else
            {
                disConvertObj.SetActive(true);
                costObj.SetActive(true);
                haveObj.SetActive(false);
                buttonBuild.SetActive(false);
                buttonConvert.SetActive(false);
                goldBorder.SetActive(false);
                buttonDev.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the light animation only if it is not already playing. It waits frame by frame until
    /// the animation ends, then refreshes so the border matches the entry's state.
    /// </summary>
    public IEnumerator LightBlueMap()
    {
        if (!lightAni.isPlaying)
        {
            goldBorder.SetActive(true);
            lightAni.Play();
        }

        while (lightAni.isPlaying)
        {
            yield return 1;
        }

        Refresh();
    }

    public void OnConvert()
    {
        // The selected id is stored before the exchange opens. If the panel is not found, nothing
        // else happens.
        shipFactoryController.curSelectShipID = warshipConvertData.blueMapId;
        ManagerBlueMapPanel panel = PanelManager.GetInstance().GetPanel(Config.ManagerBlueMapPanel) as ManagerBlueMapPanel;

        if (panel != null)
        {
            panel.OpenExchange();
        }
    }

    public void OnBuild()
    {
        ManagerBlueMapPanel panel = PanelManager.GetInstance().GetPanel(Config.ManagerBlueMapPanel) as ManagerBlueMapPanel;

        if (panel != null)
        {
            panel.ShowBuildDetail(warshipConvertData);
        }
    }

    public void OnDev()
    {
        shipFactoryController.ApplyDevBlueMap(warshipConvertData.blueMapId);
    }

    /// <summary>
    /// Opens the detail tip for the warship behind this blueprint.
    /// </summary>
    public void OnShowDetail()
    {
        WarshipInfo wi = WarshipPool.GetWarshipInfo(warshipConvertData.warshipConvertInfo.warshipId);
        TipManager.GetInstance().ShowAllGoodsDetailTip(wi);
    }

    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }
}
