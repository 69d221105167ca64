/*
 * Shows one fund tab as a toggle button. It is labelled from the fund's VIP level, and clicking it
 * stores the tab index in the shared FundController.currentFundIndex before refreshing the current
 * panel.
 */
using UnityEngine;


public class FundButtonItem : MonoBehaviour, IItemValue
{

    public UIToggle toggle;
    public UILabel labName;
    public UILabel labMarkName;
    private FundData fundData;
    private int index;

    FundController fundController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController; }
    }
    public void SetItemValue(object item)
    {
        fundData = (FundData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return fundData;
    }

    public void Refresh()
    {
        if (fundData != null)
        {
            // Both labels get the same text: "vip", the level number, then a configured suffix
            // string.
            labName.text = "vip" + fundData.vipLevel + Config.ConfigString[513];
            labMarkName.text = "vip" + fundData.vipLevel + Config.ConfigString[513];
        }
    }

    public void SetIndex(int index)
    {
        this.index = index;
        // Preselects the first tab only while the stored index is still 0. Once another tab has
        // been chosen, toggle states are left as they are.
        if (fundController.currentFundIndex == 0)
        {
            if (index == 0)
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
        }
    }
    /// <summary>
    /// 点击toggle
    /// </summary>
    public void OnCheckToggle()
    {
        // The index is written to the shared controller before the refresh, so the panel rebuilds
        // with the newly chosen tab.
        fundController.currentFundIndex = index;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
