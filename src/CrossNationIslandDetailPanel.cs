/*
 * Shows the union held in the controller's selectUnionIslands: its name, an island list with a
 * marker on the current island, and its members. It also has two optional overlays, one listing
 * the selected player's ships and one showing plunder amounts and costs. The data comes from
 * CrossNationUnionWarAction handlers that write into the controller. The overlays' visibility
 * decides which parts Refresh rebuilds. The buttons move the island selection, or send capture or
 * plunder requests for the current selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 跨国联盟战：一个联盟的岛屿与成员（攻打、掠夺、占领）
/// </summary>
public class CrossNationIslandDetailPanel : BasePanel
{
    public UILabel labUnionName;
    public UILabel labIslands;
    public UIGrid memberGrid;
    public GameObject playerDetailObj;
    public UILabel labPlayerDetail;
    public GameObject plunderDetailObj;
    public UILabel labPlunderOil;
    public UILabel labPlunderCost;
    UIItemListPool memberPool = new UIItemListPool();
    /// <summary>
    /// Index into the union's island list; it is kept between refreshes, so it can point past the
    /// end if the list shrinks.
    /// </summary>
    int selectIslandIndex;

    CrossNationUnionWarController crossNationUnionWarController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
    }

    public override IEnumerator Init()
    {
        memberPool.Init(Config.CrossNationUnionMemberItem, 0, memberGrid.gameObject);
        playerDetailObj.SetActive(false);
        plunderDetailObj.SetActive(false);
        yield break;
    }

    public override void Refresh()
    {
        CrossNationUnionWarController c = crossNationUnionWarController;
        CrossNationUnionIslands union = c.selectUnionIslands;
        // Nothing is drawn until a union has been selected.
        if (union == null)
        {
            return;
        }
        labUnionName.text = union.unionName;
        StringBuilder sb = new StringBuilder();
        List<CrossNationIsland> islands = union.GetCrossNationIslandList();
        for (int i = 0; i < islands.Count; i++)
        {
            // For example, with selectIslandIndex 1, the second line reads "> " followed by the
            // island id, its level and the occupying union's name.
            sb.AppendLine((i == selectIslandIndex ? "> " : "  ") + islands[i].islandId + " Lv" + islands[i].level + " " + islands[i].unionName);
        }
        labIslands.text = sb.ToString();
        // Sorts the controller's member list in place before binding, so the sorted order stays on
        // the shared list.
        union.playerList.Sort();
        memberPool.Refresh(union.playerList, "SetItemValue");
        // The ship list is filled by the 8128 reply handler, which then refreshes the current
        // panel.
        if (playerDetailObj.activeSelf)
        {
            // The same StringBuilder is reused by clearing its length.
            sb.Length = 0;
            for (int i = 0; i < c.selectPlayerShipList.Count; i++)
            {
                sb.AppendLine(c.selectPlayerShipList[i].shipName);
            }
            labPlayerDetail.text = sb.ToString();
        }
        if (plunderDetailObj.activeSelf)
        {
            // Shows oil that can be plundered over reward oil, both from the 8126 reply.
            labPlunderOil.text = c.mayPlunderOil + "/" + c.mayRewardPlunderOil;
            sb.Length = 0;
            foreach (Currency currency in c.plunderConsumeList)
            {
                sb.Append(currency.type).Append(" ").Append(currency.restAmount).Append(" ");
            }
            labPlunderCost.text = sb.ToString();
        }
    }

    public void ShowPlayerDetail(bool isPlunder)
    {
        playerDetailObj.SetActive(true);
        // The plunder overlay is opened only when asked and is otherwise hidden.
        plunderDetailObj.SetActive(isPlunder);
        Refresh();
    }

    public void ShowPlunderDetail()
    {
        plunderDetailObj.SetActive(true);
        Refresh();
    }

    public void OnCloseDetail()
    {
        playerDetailObj.SetActive(false);
        plunderDetailObj.SetActive(false);
    }

    /// <summary>
    /// 确认掠夺所选玩家
    /// </summary>
    public void OnConfirmPlunder()
    {
        plunderDetailObj.SetActive(false);
        // Closes the overlay first and then requests the plunder of the controller's
        // selectUnionPlayer.
        CrossNationUnionWarAction.GetInstance().ApplyPlunderUnionPlayer(crossNationUnionWarController.selectUnionPlayer.playerId);
    }

    public void OnNextIsland()
    {
        int count = crossNationUnionWarController.selectUnionIslands.GetCrossNationIslandList().Count;
        // Wraps around the list; for example, with 3 islands, index 2 becomes 0, and an empty list
        // resets the index to 0.
        selectIslandIndex = count > 0 ? (selectIslandIndex + 1) % count : 0;
        Refresh();
    }

    /// <summary>
    /// 攻占所选岛屿
    /// </summary>
    public void OnCaptureIsland()
    {
        CrossNationUnionWarController c = crossNationUnionWarController;
        List<CrossNationIsland> islands = c.selectUnionIslands.GetCrossNationIslandList();
        // Checks the bound because the island list may have been rebuilt since the index was set.
        if (selectIslandIndex < islands.Count)
        {
            // The chosen island is stored on the controller before the request goes out.
            c.selectIsland = islands[selectIslandIndex];
            // Sends the island's own unionId, which is the union that occupies it.
            CrossNationUnionWarAction.GetInstance().ApplyCaptureIsland(c.selectIsland.unionId, c.selectIsland.islandId);
        }
    }
}
