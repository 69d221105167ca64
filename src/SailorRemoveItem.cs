/*
 * Confirms firing a sailor. Refresh shows the controller's total return gold, the sailor name and
 * soul award, and shows the soul row only when the ShipSoul function is open. OnRemoveSailor hides
 * this item and the detail items of two panels, then sends the remove request and plays a sound.
 */
using UnityEngine;

public class SailorRemoveItem : MonoBehaviour,IItemValue
{

    public UILabel labReturnGold;
    public UILabel labName;
	public UILabel labSoul;

    public GameObject soulObj;

    private SailorData sailorData;

    #region MonoBehaviour methods
    public void SetItemValue(System.Object item)
    {
        sailorData = (SailorData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return sailorData;
    }
    #endregion

    public void Refresh()
    {
        // The gold comes from the controller's running total, not this sailor, so it reflects
        // whatever the controller holds at Refresh time.
        int totalReturnGold = sailorController.totalReturnGold;
        labReturnGold.text = GameManager.GetInstance().GetPlayer().ToChineseK(totalReturnGold);
        // No null guard: sailorData and its info must be set before Refresh.
        labName.text = sailorData.sailorInfo.name;

		if (labSoul != null)
		{
			labSoul.text = sailorData.sailorInfo.awardSoldiers.ToString();
		}

        if (soulObj != null)
        {
            // Any state other than Open hides soulObj.
            FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ShipSoul);
            if (state == FunctionShieldState.Open)
            {
                soulObj.SetActive(true);
            }
            else
            {
                soulObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 开除.
    /// </summary>
    public void OnRemoveSailor()
    {
        this.gameObject.SetActive(false);


        // Both panels are checked whether or not they are active.
        ManagCaptainSailorPanel manageSailorPanel = PanelManager.GetInstance().GetPanel(Config.ManagCaptainSailorPanel) as ManagCaptainSailorPanel;
        if (manageSailorPanel != null)
        {
            manageSailorPanel.sailorDitailItem.gameObject.SetActive(false);
        }

        SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (schoolPanel != null)
        {
            schoolPanel.sailorDitailItem.gameObject.SetActive(false);
        }

            sailorController.ApplyRemoveSailor(sailorData);

        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
    }
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
}
