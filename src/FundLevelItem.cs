/*
 * Shows one fund reward row from a RewardDataGroup. Refresh makes exactly one of the claimed,
 * claim and disabled controls visible and formats the money and level labels. OnClaim sends a
 * GetFund request using the fund type taken from the group's back-reference.
 */
using UnityEngine;

public class FundLevelItem : MonoBehaviour, IItemValue
{
    public GameObject cliamButton;
    public GameObject disabledButton;
    public GameObject isGetObj;
    private RewardDataGroup fundLevelData;

    public UILabel dimLabel;
    public UILabel levelLabel;
    public UILabel levelLabel2;

    FundController fundController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController; }
    }
    public void SetItemValue(object item)
    {
        fundLevelData = (RewardDataGroup)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return fundLevelData;
    }

    public void Refresh()
    {
        // State precedence: isGet wins over IsCanClaim, so a claimed row shows only its claimed
        // marker.
        if (fundLevelData.isGet)
        {
            isGetObj.SetActive(true);
            cliamButton.SetActive(false);
            disabledButton.SetActive(false);
        }
        else
        {
            isGetObj.SetActive(false);
            if (fundLevelData.IsCanClaim)
            {
                cliamButton.SetActive(true);
                disabledButton.SetActive(false);
            }
            else
            {

                disabledButton.SetActive(true);
                cliamButton.SetActive(false);
            }

        }
        dimLabel.text = fundLevelData.money.ToString() + Config.ConfigString[628];
        // The level word goes before the number in the America area and after it elsewhere; the
        // second label fills "{a}" in a template.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            levelLabel.text = Config.ConfigString[201] + fundLevelData.level.ToString();
        }
        else
        {
            levelLabel.text = fundLevelData.level.ToString() + Config.ConfigString[201];
        }
        levelLabel2.text = Config.ConfigString[1654].Replace("{a}", fundLevelData.level.ToString());
    }

    public void OnClaim()
    {
        // Only claimable rows send a request. Others show tip 5003 instead.
        if (fundLevelData.IsCanClaim)
        {
            FundAction.GetInstance().GetFund((byte)fundLevelData.fundData.type, fundLevelData.id);
            return;
        }
        TipManager.GetInstance().ShowTip(5003);
    }

    public void OnRecharge()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, false, false);
    }
}
