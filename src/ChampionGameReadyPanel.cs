/*
 * Shows both champion-game fleets, their names and the current win streak from
 * ChampionGameController, and starts or prepares the fight. Refresh redraws from whatever teams
 * the controller holds: our grid is left untouched while our team is null, and the enemy grid is
 * emptied when there is no enemy.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战神赛开战准备：双方舰队（ChampionGameAction 6411 的回应），调整舰队，开战；战后显示当前连胜
/// </summary>
public class ChampionGameReadyPanel : BasePanel
{
    public UIGrid myTeamGrid;
    public UIGrid enemyTeamGrid;
    public UILabel myNameLabel;
    public UILabel enemyNameLabel;
    public UILabel winCountLabel;

    private UIItemListPool myTeamItemListPool = new UIItemListPool();
    private UIItemListPool enemyTeamItemListPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        // Both pools are set up with 5 items before any team data arrives.
        myTeamItemListPool.Init(Config.ChampionGameShipItem, 5, myTeamGrid.gameObject);
        enemyTeamItemListPool.Init(Config.ChampionGameShipItem, 5, enemyTeamGrid.gameObject);
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        // Every letter X in the configured text is replaced by the streak count, e.g. 3 wins turns
        // "X" into "3".
        winCountLabel.text = Config.ConfigString[2551].Replace("X", championGameController.myCurWinCount.ToString());
        ChampionGameTeam myTeam = championGameController.myChampionGameTeam;
        if (myTeam != null)
        {
            myNameLabel.text = myTeam.name;
            myTeamItemListPool.Refresh(myTeam.shipList, "SetItem", string.Empty);
            myTeamGrid.Reposition();
        }
        ChampionGameTeam enemyTeam = championGameController.enemyChampionGameTeam;
        if (enemyTeam != null)
        {
            enemyNameLabel.text = enemyTeam.name;
            enemyTeamItemListPool.Refresh(enemyTeam.shipList, "SetItem", string.Empty);
        }
        else
        {
            enemyNameLabel.text = string.Empty;
            enemyTeamItemListPool.Refresh(0);
        }
        enemyTeamGrid.Reposition();
    }

    /// <summary>
    /// 调整舰队
    /// </summary>
    public void ChangeTeam()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChampionGameChangeShipTeamPanel, true, false);
    }

    /// <summary>
    /// 开战
    /// </summary>
    public void Fight()
    {
        // Without an enemy team the first press only requests fight info; the 6412 reply fills the
        // enemy and refreshes the current panel, and a later press starts the fight.
        if (championGameController.enemyChampionGameTeam == null)
        {
            ChampionGameAction.GetInstance().ApplyFightInfo();
            return;
        }
        championGameController.OnFightStart();
    }

    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }
}
