/*
 * Main championship screen: top-ten guild and player rankings, the champion's icon and name, a
 * countdown, and buttons for fighting, rules, full rankings and the champion's team. Show requests
 * the info and both rankings and sets the battle mode to ChampionGame. Refresh draws whatever the
 * controller holds at that moment, and Update redraws the countdown every frame. ReturnBack
 * restores the GUANKA battle mode and passes the warship lists to RefreshSpellBuff before leaving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChampionGamePanel : BasePanel
{
    public UIGrid guildGrid;
    public UIGrid playerGrid;

    public UILabel championNameLable;
    public UITexture championIcon;
    public UILabel timeLable;
    public GameObject startFightBtn;
    public GameObject championObj;
    public GameObject ChampionTeamBtn;

    private UIItemListPool guildItemListPool = new UIItemListPool();
    private UIItemListPool playerItemListPool = new UIItemListPool();

    public void Rule()
    {
        championGameController.OnShowHelp();
    }
    public void MoreGuild()
    {
        championGameController.ShowRank(ChampionGameRankType.Guild);
    }
    public void MorePlayer()
    {
        championGameController.ShowRank(ChampionGameRankType.Player);
    }

    /// <summary>
    /// 查看冠军队伍
    /// </summary>
    public void ChampionTeam()
    {
        ChampionGamePlayer championPlayer = championGameController.ChampionPlayer;
        if (championPlayer != null)
        {
            // The champion's id is stored on the rank handler before the check is requested
            // through RankAction; nothing happens when there is no champion.
            rankController.CheckPlayerId = championPlayer.id;
            RankAction.GetInstance().ApplyCheckPlayer(2, championPlayer.id);
        }
    }
    /// <summary>
    /// 开战
    /// </summary>
    public void StartFight()
    {        
        // Fight info is requested and the ready panel opens straight away, without waiting for a
        // reply.
        ChampionGameAction.GetInstance().ApplyFightInfo();
        PanelManager.GetInstance().ShowPanel(Config.ChampionGameReadyPanel, true, false);
    }


    public override IEnumerator Init()
    {
        // Ten rows each, matching the top-ten rank requests made in Show.
        guildItemListPool.Init(Config.ChampionGameGuildItem, 10, guildGrid.gameObject);
        playerItemListPool.Init(Config.ChampionGamePlayerItem, 10, playerGrid.gameObject);

        yield break;

    }

    public override IEnumerator Show()
    {

        ChampionGameAction.GetInstance().ApplyChampionGameInfo();
        ChampionGameAction.GetInstance().ApplyGuildRank(10);
        ChampionGameAction.GetInstance().ApplyPlayerRank(10);
        battleController.battleMode = BattleMode.ChampionGame;
        yield break;
    }

    public override void Refresh()
    {
        guildItemListPool.Refresh(championGameController.guildList, "SetItem", string.Empty);
        guildGrid.Reposition();
        playerItemListPool.Refresh(championGameController.playerList, "SetItem", string.Empty);
        playerGrid.Reposition();
        RefreshState();
        ChampionGamePlayer championPlayer = championGameController.ChampionPlayer;
        if (championPlayer != null)
        {
            ChampionTeamBtn.GetComponent<BoxCollider>().enabled = true;
            // A white tint shows the icon as loaded; with no champion a black tint darkens it, and
            // the texture is not changed.
            championIcon.color = new Color(1,1,1);
            championIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerBigIconPath + "icon" + championPlayer.iconIndex) as Texture;
            championNameLable.text = championPlayer.name ;

        }
        else
        {
            ChampionTeamBtn.GetComponent<BoxCollider>().enabled = false;
            championIcon.color = new Color(0, 0, 0);
            championNameLable.text=string.Empty;
        }
        // Turning the button off and then on reruns its disable and enable callbacks with the new
        // collider state.
        ChampionTeamBtn.SetActive(false);
        ChampionTeamBtn.SetActive(true);
    }
    public void RefreshState()
    {
        // Fighting is enabled only once leftTime exists and has reached zero or below; a null
        // leftTime keeps the button disabled.
        if (championGameController.leftTime != null && championGameController.leftTime.currentTime <= 0)
        {
            startFightBtn.GetComponent<BoxCollider>().enabled = true;
            NGUITools.SetActive(startFightBtn, false);
            NGUITools.SetActive(startFightBtn, true);
        }
        else {
            startFightBtn.GetComponent<BoxCollider>().enabled = false;
            NGUITools.SetActive(startFightBtn, false);
            NGUITools.SetActive(startFightBtn, true);
        }

    }

    void Update()
    {
        if (championGameController.leftTime != null && championGameController.leftTime.currentTime > 0)
        {
            // The countdown shows only while time remains, and the value is truncated to int for
            // formatting.
            timeLable.text = Config.ConfigString[2581] + TimeManager.TimeToString((int)championGameController.leftTime.currentTime);
        }
        else
        {
            timeLable.text = string.Empty;
        }
    }


    public override void ReturnBack()
    {
        // Undoes the battle mode set in Show, then passes all warships and the in-team warships to
        // RefreshSpellBuff.
        battleController.battleMode = BattleMode.GUANKA;
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());
        base.ReturnBack();
    }

    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }

    private RankController rankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController; }
    }
    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }

    }
    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
}
