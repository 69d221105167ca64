/*
 * Shows one wearing slot. SetItemValue stores a MedalLimitData and redraws the slot in one of four
 * states: worn medal, open but empty, locked with its required level, or no data. GetItemValue
 * hands the same slot object to drag handling. OnShowDetail opens the panel's detail view for the
 * worn medal.
 */
using UnityEngine;

public class WearingMedalItem : MonoBehaviour, IItemValue
{
    //锁定提示
    public UILabel labLock;

    //---------all----
    public UILabel labMedalLv;
    public UISprite medalBorder;
    public UIIcon medalIcon;

    public GameObject medalObj; //勋章
    public GameObject lockObj; //锁定
    public GameObject unlockObj; //已解锁

    //勋章穿戴位数据
    private MedalLimitData medalLimitData;

    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }

    public void SetItemValue(object item)
    {
        // Anything other than a MedalLimitData or null throws InvalidCastException; null draws the
        // no-data state.
        medalLimitData = (MedalLimitData) item;

        Refresh();
    }


    public object GetItemValue()
    {
        return medalLimitData;
    }

    private void Refresh()
    {
        if (medalLimitData != null)
        {
            if (medalLimitData.IsOpen)
            {
                // If no medal is found for the slot's wearingMedalId, the slot shows the
                // open-empty state.
                Medals medal = medalController.GetMedalByWearingId(medalLimitData.wearingMedalId);
                if (medal != null)
                {
                    lockObj.SetActive(false);
                    unlockObj.SetActive(false);
                    medalObj.SetActive(true);

                    // Level 0 shows no level text.
                    labMedalLv.text = medal.level > 0 ? "Lv" + medal.level : string.Empty;

                    medalBorder.spriteName = medalLimitData.GetBorderSpriteName(medal.medalInfo.quality);
                    medalIcon.SetIcon(medal.medalInfo);
                }
                else
                {
                    medalObj.SetActive(false);
                    lockObj.SetActive(false);
                    unlockObj.SetActive(true);

                    // Empty and locked slots use the border for quality 0.
                    medalBorder.spriteName = medalLimitData.GetBorderSpriteName(0);
                }
            }
            else
            {
                medalObj.SetActive(false);
                unlockObj.SetActive(false);
                lockObj.SetActive(true);

                // The locked text fills {LEVEL} with the slot's required open level from its
                // MedalLimitInfo.
                labLock.text = Config.ConfigString[3541].Replace("{LEVEL}", medalLimitData.medalLimitInfo.openNeedLv.ToString());
                medalBorder.spriteName = medalLimitData.GetBorderSpriteName(0);
            }
        }
        else
        {
            lockObj.SetActive(true);
            medalObj.SetActive(false);
            unlockObj.SetActive(false);

            labLock.text = string.Empty;
        }
    }

    public void OnShowDetail()
    {
        if (medalLimitData.IsOpen)
        {
            Medals medal = medalController.GetMedalByWearingId(medalLimitData.wearingMedalId);
            if (medal != null)
            {
                // Sets the controller's selected medal before the panel shows its detail view.
                // Locked or empty slots, or a missing MedalPanel, do nothing.
                medalController.selectMedal = medal;
                MedalPanel mp = PanelManager.GetInstance().GetPanel(Config.MedalPanel) as MedalPanel;
                if (mp != null)
                {
                    mp.ShowMedalDetail();
                }
            }
        }
    }
}
