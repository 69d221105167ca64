/*
 * Shows one union on the war map with its name, island count and nation icon. A click stores that
 * union as the controller's selection, asks the server for its members and opens the detail panel.
 */
using UnityEngine;

/// <summary>
/// 跨国联盟战地图上的一个联盟
/// </summary>
public class CrossNationIslandItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labIslandCount;
    public UIIcon nationIcon;
    CrossNationUnionIslands islands;

    public void SetItemValue(CrossNationUnionIslands tIslands)
    {
        islands = tIslands;
        labName.text = islands.unionName;
        labIslandCount.text = islands.GetCrossNationIslandList().Count.ToString();
        NationInfo nation = NationPool.GetNationInfo(islands.nationId);
        // The icon is hidden when NationPool has no entry for the nation id.
        nationIcon.gameObject.SetActive(nation != null);
        if (nation != null)
        {
            nationIcon.SetIcon<NationInfo>(nation);
        }
    }

    /// <summary>
    /// 查看联盟岛屿与成员
    /// </summary>
    public void OnClick()
    {
        CrossNationUnionWarController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        // Set before the request, so the detail panel has a union to draw while the member reply
        // is pending.
        controller.selectUnionIslands = islands;
        CrossNationUnionWarAction.GetInstance().ApplyCheckUnionDetail(islands.unionId);
        PanelManager.GetInstance().ShowPanel(Config.CrossNationIslandDetailPanel, true, false);
    }
}
