/*
 * Shows the guild war line-up before a fight. Refresh reads both teams from the guild controller's
 * GuildWarManager, writes each team name and fills one pooled row per ship into each grid. Init
 * must run first so that both pools have their item prefab and grid parent. Fight asks
 * GuildWarAction to start the battle, while ChangeShipTeam and Repair only open other panels.
 */
using System.Collections;

/// <summary>
/// 公会战出战准备：我方与敌方舰队，进攻、调整舰队、维修
/// </summary>
public class GuildWarReadyPanel : BasePanel
{
    public UILabel myNameLabel;
    public UILabel enemyNameLabel;
    public UIGrid myGrid;
    public UIGrid enemyGrid;

    UIItemListPool myItemListPool = new UIItemListPool();
    UIItemListPool enemyItemListPool = new UIItemListPool();

    /// <summary>
    /// Looked up through the current player's guild handler on every access, so the panel reads
    /// whatever manager the player holds at that moment.
    /// </summary>
    GuildWarManager guildWarManager
    {
        get { return ((GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild)).guildWarManager; }
    }

    public override IEnumerator Init()
    {
        myItemListPool.Init(Config.GuildWarShipItem, 5, myGrid.gameObject);
        enemyItemListPool.Init(Config.GuildWarShipItem, 5, enemyGrid.gameObject);
        yield break;
    }

    public override void Refresh()
    {
        GuildWarTeam my = guildWarManager.myGuildWarTeam;
        GuildWarTeam enemy = guildWarManager.enemyGuildWarTeam;
        myNameLabel.text = my != null ? my.name : string.Empty;
        // A missing team is passed as an empty list, so the pool shows zero rows instead of
        // receiving null; each row is handed its GuildWarShip through the method named "SetItem".
        myItemListPool.Refresh(my != null ? my.shipList : new System.Collections.Generic.List<GuildWarShip>(), "SetItem");
        enemyNameLabel.text = enemy != null ? enemy.name : string.Empty;
        enemyItemListPool.Refresh(enemy != null ? enemy.shipList : new System.Collections.Generic.List<GuildWarShip>(), "SetItem");
        // Reposition runs after both refreshes so each grid lays out the rows just added or
        // removed.
        myGrid.Reposition();
        enemyGrid.Reposition();
    }

    /// <summary>
    /// 进攻
    /// </summary>
    public void Fight()
    {
        // Nothing is sent unless an enemy team is loaded and the manager's isCanFight is set; the
        // request carries the selected guild's id and the enemy team's id.
        if (guildWarManager.enemyGuildWarTeam != null && guildWarManager.isCanFight)
        {
            GuildWarAction.GetInstance().StartFight(guildWarManager.curSelectGuild.id, guildWarManager.enemyGuildWarTeam.id);
        }
    }

    public void ChangeShipTeam()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuildWarChangeShipTeamPanel, true, false);
    }

    public void Repair()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuildWarRepairPanel, true, false);
    }
}
