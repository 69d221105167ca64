/*
 * Main cross-server war panel. Showing it requests the war data, and each refresh after a reply
 * sets its labels, shows one of the join button, the view button or the countdown, and fills the
 * player slot items from the controller's data. While the war field is locked, FixedUpdate keeps
 * the open-time label in step with the controller's countdown. Each button handler sends the
 * requests that the next panel needs and then opens that panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class CrossServerWarPanel : BasePanel
{
    public UILabel labLastRank;
    public UILabel labOpenTime;
    public UILabel labTimeText;
    public UILabel labRankText;
    public GameObject buttonJoinFight;
    public GameObject buttonViewFight;
    public GameObject openTimeObj;

    public List<CrossServerPlayerItem> crossServerPlayerItemList;
    /// <summary>
    /// Set when the locked state shows the countdown and cleared once it reaches zero.
    /// </summary>
    bool flag = false;

    void FixedUpdate()
    {
        if (flag == true)
        {
            labOpenTime.text = TimeManager.ToStringTime((int)crossServerWarController.openTime.currentTimeByDouble);
            // Updates stop at exactly 0. When the controller's timer finishes, it requests the war
            // data again, and the refresh that follows decides what is shown.
            if (crossServerWarController.openTime.currentTimeByDouble == 0)
            {
                flag = false;
            }
        }
    }

    public override IEnumerator Init()
    {
        return base.Init();
    }

    public override IEnumerator Show()
    {
        crossServerWarController.ApplyCrossServerWarData();
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        if (crossServerWarController.crossServerWarData.IsNoLastRank)
        {
            labLastRank.text = Config.ConfigString[3574];
        }
        else
        {
            labLastRank.text = crossServerWarController.crossServerWarData.lastRank.ToString();
        }
        // Checked in this order: error, no last rank or waiting for promotion come first, so a
        // closed war (warStateSign 0) uses the first text. Waiting for the finals or in promotion
        // use the second, and anything else uses the third.
        if (crossServerWarController.crossServerWarData.IsWarDataError || crossServerWarController.crossServerWarData.IsNoLastRank || crossServerWarController.crossServerWarData.IsWaitPromotoWar)
        {
            labRankText.text = Config.ConfigString[3550];
        }
        else if (crossServerWarController.crossServerWarData.IsWaitFinalWar || crossServerWarController.crossServerWarData.IsInPromoteWar)
        {
            labRankText.text = Config.ConfigString[3603];
        }
        else
        {
            labRankText.text = Config.ConfigString[3604];
        }
        if (crossServerWarController.crossServerWarData.IsWaitPromotoWar)
        {
            labTimeText.text = "[ffffff]" + Config.ConfigString[3576] + "[-][ffde00]" + Config.ConfigString[1667];
        }
        else if (crossServerWarController.crossServerWarData.IsWaitFinalWar)
        {
            labTimeText.text = "[ffffff]" + Config.ConfigString[3577] + "[-][ffde00]" + Config.ConfigString[1667];
        }
        else
        {
            labTimeText.text = "[ffde00]" + Config.ConfigString[1667];
        }
        // The error case comes first and leaves the buttons and countdown as they were.
        if (crossServerWarController.crossServerWarData.IsWarDataError)
        {
            labOpenTime.text = Config.ConfigString[2536];
        }
        else if (crossServerWarController.crossServerWarData.IsWarFieldLocked)
        {
            openTimeObj.SetActive(true);
            buttonJoinFight.SetActive(false);
            buttonViewFight.SetActive(false);
            labOpenTime.text = TimeManager.ToStringTime((int)crossServerWarController.openTime.currentTimeByDouble);
            flag = true;
        }
        else if (crossServerWarController.crossServerWarData.IsWarViewer)
        {
            openTimeObj.SetActive(false);
            buttonJoinFight.SetActive(false);
            buttonViewFight.SetActive(true);
        }
        else
        {
            openTimeObj.SetActive(false);
            buttonJoinFight.SetActive(true);
            buttonViewFight.SetActive(false);
        }
        List<CrossServerWarPlayerData> playerDataList = crossServerWarController.crossServerWarData.GetCorssServerWarPlayerDataList();
        // Fills the items slot by slot; items past the end of the data keep their earlier
        // contents.
        for (int i = 0; i < crossServerPlayerItemList.Count; i++)
        {
            if (i < playerDataList.Count)
            {
                crossServerPlayerItemList[i].SetItemValue(playerDataList[i]);
            }
        }
    }

    public void OnViewFight()
    {
        CrossServerWarAction.GetInstance().ApplyCrossServerWarViewerData();
        // Viewer path: viewer data, the first 10 entries of the all-server rank, and chat after
        // the last held message.
        crossServerWarController.ApplyRankData(0, false, 10);
        crossServerWarController.ApplyCrossServerChatData();
        PanelManager.GetInstance().ShowPanel(Config.CrossServerBattleFieldPanel, false, false);
    }

    public void OnJoinFight()
    {
        // Player path: rank, end time, buffs and viewer costs, then a fresh enemy list and new
        // chat.
        CrossServerWarAction.GetInstance().ApplyCrossServerWarPlayerData();
        crossServerWarController.ApplyRefreshEnemy();
        crossServerWarController.ApplyCrossServerChatData();
        PanelManager.GetInstance().ShowPanel(Config.CrossServerBattleFieldPanel, false, false);
    }

    public void OnShowRank()
    {
        CrossServerWarAction.GetInstance().ApplyCrossServerWarViewerData();
        // A cellCount of 0 asks for a full page of cellOfPage entries from the start of the
        // all-server rank.
        crossServerWarController.ApplyRankData(0, false, 0);
        PanelManager.GetInstance().ShowPanel(Config.CrossServerRankPanel, false, false);
    }

    public void OnShowHelp()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.CrossServerWar);
    }

    CrossServerWarController crossServerWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController;
        }
    }
}
