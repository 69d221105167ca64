/*
 * Shows one of curPlayer's fight records per page: both teams, any healing item used, the win or
 * loss, and the player's win count. Records are cached in curPlayer.recordDictionary, keyed by
 * page. The paging buttons move to a cached page, or otherwise request that page through
 * ChampionGameAction without changing page. Pages run from 1 to winCount + 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChampionGameFightRecordPanel : BasePanel
{

    public UIGrid myTeamGrid;
    public UIGrid enemyTeamGrid;
    public UILabel winCountLabel;
    public GameObject prePageBtn;
    public GameObject nextPageBtn;
    public GameObject useItemObj;
    public UILabel hpLabel;
    public UILabel pageLabel;
    public UILabel myNameLabel;
    public UILabel enemyNameLabel;
    /// <summary>
    /// Static, so every instance shares it and the value carries over between openings; this panel
    /// never resets it.
    /// </summary>
    public static int page;
    public GameObject winObj;
    public GameObject loseObj;


    private UIItemListPool myTeamItemListPool = new UIItemListPool();
    private UIItemListPool enemyTeamItemListPool = new UIItemListPool();



    public void Rule()
    {
        championGameController.OnShowHelp();
    }

    public override IEnumerator Init()
    {
        myTeamItemListPool.Init(Config.ChampionGameShipItem, 5, myTeamGrid.gameObject);
        enemyTeamItemListPool.Init(Config.ChampionGameShipItem, 5, enemyTeamGrid.gameObject);
        yield break;
    }

    public override void Refresh()
    {
        // If the current page's record is not cached, nothing is redrawn and the previous contents
        // stay on screen.
        if (championGameController.curPlayer.recordDictionary.ContainsKey(page))
        {
            ChampionGameRecord record = championGameController.curPlayer.recordDictionary[page];
            myTeamItemListPool.Refresh(record.myTeam.shipList, "SetItem", string.Empty);
            myNameLabel.text = record.myTeam.name;
            myTeamGrid.Reposition();
            if (record.enemyTeam != null)
            {
                enemyTeamItemListPool.Refresh(record.enemyTeam.shipList, "SetItem", string.Empty);
                enemyNameLabel.text = record.enemyTeam.name;
            }
            else {
                // With no enemy team, the name becomes config string 971 and the enemy pool is not
                // refilled.
                enemyNameLabel.text = Config.ConfigString[971];
            }
            enemyTeamGrid.Reposition();
            // A useItemType of 0 means no item was used. Any other value is cast to the item type
            // and its hp is shown with a percent sign, so 50 becomes 50%.
            if (record.useItemType > 0)
            {
                useItemObj.SetActive(true);
                ChampionGameRecoveryHP item = championGameController.GetRecoveryHPList((ChampionGameItemType)record.useItemType);
                hpLabel.text = Config.ConfigString[2552].Replace("{A}", item.hp.ToString() + "%");
            }
            else {
                useItemObj.SetActive(false);
            }
            
            winCountLabel.text = Config.ConfigString[2551].Replace("X", championGameController.curPlayer.winCount.ToString());
            pageLabel.text = Config.ConfigString[2561].Replace("{A}", record.index.ToString());
            if (record.isWin == 1)
            {
                winObj.SetActive(true);
                loseObj.SetActive(false);
            }
            else
            {
                winObj.SetActive(false);
                loseObj.SetActive(true);
            }
            // Page 1 is the first page and winCount + 1 is the last; with 3 wins the pages are 1
            // to 4.
            if (page <= 1)
            {
                prePageBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else {
                prePageBtn.GetComponent<BoxCollider>().enabled = true;
            }
            
            if (page >= championGameController.curPlayer.winCount + 1)
            {
                nextPageBtn.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                nextPageBtn.GetComponent<BoxCollider>().enabled = true;
            }
            // Turning each button off and then on runs its components' disable and enable
            // callbacks with the new collider state.
            prePageBtn.SetActive(false);
            prePageBtn.SetActive(true);
            nextPageBtn.SetActive(false);
            nextPageBtn.SetActive(true);
        }
        
       
    }

    

    public void PrePage()
    {

        if (page > 1)
        {
            // An uncached previous record is only requested here; page is not changed.
            if (!championGameController.curPlayer.recordDictionary.ContainsKey(page - 1))
            {
               
                ChampionGameAction.GetInstance().ApplyPlayerFightRecord(championGameController.curPlayer.id, (short)(page - 1));
            }
            else
            {
                page--;
                Refresh();
            }               
        }
    }
    public void NextPage()
    {
        if (page < championGameController.curPlayer.winCount + 1)
        {
            // An uncached next record is only requested here; page is not changed.
            if (!championGameController.curPlayer.recordDictionary.ContainsKey(page + 1))
            {
                
                ChampionGameAction.GetInstance().ApplyPlayerFightRecord(championGameController.curPlayer.id, (short)(page + 1));
            }
            else
            {
                page++;
                Refresh();
            }               
        }
    }


    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }

}
