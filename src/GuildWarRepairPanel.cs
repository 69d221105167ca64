/*
 * Lists the player's own guild war ships with their repair costs and the repair count left. Show
 * asks GuildWarAction for repair info each time the panel opens, and Refresh draws from
 * GuildWarManager afterwards. Repair and RepairByDiamond both send the ships below full hp and
 * differ only in the flag, 0 or 1.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 公会战维修舰队：受损战船的维修消耗与今日剩余维修次数，用资源或钻石维修
/// </summary>
public class GuildWarRepairPanel : BasePanel
{
    public UIGrid grid;
    public UILabel repairCountLabel;

    UIItemListPool itemListPool = new UIItemListPool();

    GuildWarManager guildWarManager
    {
        get { return ((GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild)).guildWarManager; }
    }

    public override IEnumerator Init()
    {
        itemListPool.Init(Config.GuildWarRepairShipItem, 5, grid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        GuildWarAction.GetInstance().GetRepairInfo();
        yield break;
    }

    public override void Refresh()
    {
        // With no team the list is empty, so the pool shows no rows.
        List<GuildWarShip> ships = guildWarManager.myGuildWarTeam != null ? guildWarManager.myGuildWarTeam.shipList : new List<GuildWarShip>();
        itemListPool.Refresh(ships, "SetItem");
        grid.Reposition();
        repairCountLabel.text = guildWarManager.repairCount.ToString();
    }

    /// <summary>
    /// 受损的战船
    /// </summary>
    List<GuildWarShip> DamagedShips()
    {
        List<GuildWarShip> list = new List<GuildWarShip>();
        if (guildWarManager.myGuildWarTeam != null)
        {
            foreach (GuildWarShip ship in guildWarManager.myGuildWarTeam.shipList)
            {
                // hp is in ten-thousandths, so 10000 is full: a ship at 9999 is included and one
                // at 10000 is not.
                if (ship.hp < 10000)
                {
                    list.Add(ship);
                }
            }
        }
        return list;
    }

    public void Repair()
    {
        GuildWarAction.GetInstance().RepairShip(DamagedShips(), 0);
    }

    public void RepairByDiamond()
    {
        GuildWarAction.GetInstance().RepairShip(DamagedShips(), 1);
    }
}
