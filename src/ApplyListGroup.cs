/*
 * Shows the guild's join applications: Init pools GuildApplyItem rows on the grid, and Refresh
 * fills them from GuildController.ApplyList via SetItemValue.
 */
using UnityEngine;

/// <summary>
/// 申请加入公会的玩家列表
/// </summary>
public class ApplyListGroup : MonoBehaviour
{
    public UIGrid grid;
    UIItemListPool itemListPool = new UIItemListPool();

    GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public void Init()
    {
        itemListPool.Init("GuildApplyItem", 0, grid.gameObject);
    }

    public void Refresh()
    {
        itemListPool.Refresh(guildController.ApplyList, "SetItemValue");
    }
}
