/*
 * Pages through the cross-server ranking and lets the player choose an entry to give a buff to, at
 * a diamond cost. The paging state (current page, total pages, page size) lives on the shared war
 * controller. The panel moves the page number first and then asks for data at the offset of the
 * new page. The chosen buff target is kept on the controller between showing the tip and
 * confirming it, so confirming needs an earlier show.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 跨服战排行（可鼓舞玩家）
/// </summary>
public class CrossServerRankPanel : BasePanel
{
    public UIToggle serverToggle;
    public UIGrid rankGrid;
    public UILabel labPage;
    public GameObject giveBuffTip;
    public UILabel labGiveBuffName;
    public UILabel labGiveBuffCost;
    protected UIItemListPool rankPool = new UIItemListPool();

    protected CrossServerWarController crossServerWarController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController; }
    }

    public override IEnumerator Init()
    {
        rankPool.Init(Config.WarPlayerRankInfoItem, 0, rankGrid.gameObject);
        giveBuffTip.SetActive(false);
        // Init ends after a single step and yields nothing.
        yield break;
    }

    public override void Refresh()
    {
        rankPool.Refresh(crossServerWarController.GetRankList(), "SetItemValue");
        // A layout without a page label leaves this field unassigned, and the null check skips it.
        if (labPage != null)
        {
            labPage.text = crossServerWarController.currentRankPage + "/" + crossServerWarController.totalRankPage;
        }
    }

    /// <summary>
    /// 鼓舞确认
    /// </summary>
    public void OnShowGiveBuffTip(CrossServerWarPlayerData data)
    {
        // Stored on the controller so OnConfirmGiveBuff still knows the target after the tip
        // closes.
        crossServerWarController.selectBuffTarget = data;
        labGiveBuffName.text = data.PlayerName;
        labGiveBuffCost.text = crossServerWarController.crossServerWarData.giveBuffCostDiamond.ToString();
        giveBuffTip.SetActive(true);
    }

    public void OnConfirmGiveBuff()
    {
        giveBuffTip.SetActive(false);
        // Relies on OnShowGiveBuffTip having set the target first.
        CrossServerWarAction.GetInstance().ApplyGiveBuff(crossServerWarController.selectBuffTarget.playerId);
    }

    public void OnCloseGiveBuff()
    {
        giveBuffTip.SetActive(false);
    }

    public void OnToggleServer()
    {
        // Switching server scope asks for data again from offset 0.
        crossServerWarController.ApplyRankData(0, serverToggle.value);
    }

    public void OnNextPage()
    {
        // Pages are 1-based, so a request on the last page does nothing.
        if (crossServerWarController.currentRankPage < crossServerWarController.totalRankPage)
        {
            crossServerWarController.currentRankPage++;
            // The page number is raised first, so the offset is (new page − 1) × page size. Moving
            // to page 3 with 10 per page asks from offset 20.
            crossServerWarController.ApplyRankData((crossServerWarController.currentRankPage - 1) * crossServerWarController.cellOfPage, serverToggle.value);
        }
    }

    public void OnLastPage()
    {
        // Stops at page 1. Going back from page 2 asks from offset 0.
        if (crossServerWarController.currentRankPage > 1)
        {
            crossServerWarController.currentRankPage--;
            crossServerWarController.ApplyRankData((crossServerWarController.currentRankPage - 1) * crossServerWarController.cellOfPage, serverToggle.value);
        }
    }
}
