/*
 * Guild list page with six pooled rows; the page label reads now/max from GuildController.
 */
using UnityEngine;

/// <summary>
/// 公会列表页（每页6个）
/// </summary>
public class GuildListGroup : MonoBehaviour
{
    public UIGrid grid;
    public UILabel PageNum;
    UIItemListPool itemListPool = new UIItemListPool();

    GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public void Init()
    {
        itemListPool.Init(Config.GuildItem, 6, grid.gameObject);
    }

    public void Refresh()
    {
        itemListPool.Refresh(guildController.GuildList, "SetItemValue");
        PageNum.text = guildController.NowPageNum + "/" + guildController.MaxPageNum;
    }

    public void NextPage()
    {
        if (guildController.NowPageNum < guildController.MaxPageNum)
        {
            // The request takes a zero-based index, while NowPageNum counts from 1, so passing
            // NowPageNum itself asks for the next page. On page 2 it asks for index 2, which is
            // page 3.
            GuildAction.GetInstance().ApplyGuildList((byte)guildController.NowPageNum);
        }
    }

    public void LastPage()
    {
        if (guildController.NowPageNum > 1)
        {
            // Index NowPageNum - 2 is the previous page. On page 2 it asks for index 0, which is
            // page 1.
            GuildAction.GetInstance().ApplyGuildList((byte)(guildController.NowPageNum - 2));
        }
    }
}
