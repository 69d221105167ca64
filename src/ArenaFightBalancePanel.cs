/*
 * Shows the result screen after an arena fight. It takes its values from either the peak arena
 * controller or the arena controller, depending on the peak arena's enterPeakArena flag. Refresh
 * switches between the win and loss layouts and fills in their numbers; only the win layout shows
 * diamonds. A share button appears only in some regions, when diamonds were won and sharing is
 * available. Leaving the panel hands control back to the battle controller's scene change.
 */
using UnityEngine;
using System.Collections;

public class ArenaFightBalancePanel : BasePanel 
{
	public GameObject sucessObj;
	public GameObject failObj;

    public UILabel labWin;
	public UILabel labFail;
    public UINum rankingNumWin;
	public UINum rankingNumFail;
	public UINum diamondNum;
	public UINum pvpPointNumWin;
    public UINum pvpPointNumFail;
    public UINum goldNumWin;
    public UINum goldNumFail;
    public GameObject Btn_Share;

    public UITexture WinTex;
    public UITexture LoseTex;

    void Start()
    {
        // In examine mode, the win and lose textures are replaced with alternatives loaded from
        // Resources.
        if (AccountControl.isExamineMode)
        {
            WinTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sl_sh");
            LoseTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sb_sh");
        }
    }

	ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }

    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }


    PeakArenaController peakarenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController; }
    }
	
    public override IEnumerator Init()
    {
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }
	
    public override void Refresh()
    {
        // All values set below come from whichever controller this flag selects.
        if (peakarenaController.enterPeakArena)
        {
            if (peakarenaController.isPlayerWin)
            {
                sucessObj.SetActive(true);
                failObj.SetActive(false);
                labWin.text = Config.ConfigString[114];
                diamondNum.SetNum(peakarenaController.gotDiamond);
                rankingNumWin.SetNum(peakarenaController.bestRainging);
                pvpPointNumWin.SetNum(peakarenaController.gotPvpPoint);
                goldNumWin.SetNum(peakarenaController.gotGold);
            }
            else
            {
                // The loss layout has no diamond number; only ranking, PvP points and gold are
                // set.
                failObj.SetActive(true);
                sucessObj.SetActive(false);
                labFail.text = Config.ConfigString[115];
                rankingNumFail.SetNum(peakarenaController.bestRainging);
                pvpPointNumFail.SetNum(peakarenaController.gotPvpPoint);
                goldNumFail.SetNum(peakarenaController.gotGold);
            }
        }
        else
        {
            if (arenaController.isPlayerWin)
            {
                sucessObj.SetActive(true);
                failObj.SetActive(false);
                labWin.text = Config.ConfigString[114];
                diamondNum.SetNum(arenaController.gotDiamond);
                rankingNumWin.SetNum(arenaController.bestRainging);
                pvpPointNumWin.SetNum(arenaController.gotPvpPoint);
                goldNumWin.SetNum(arenaController.gotGold);
            }
            else
            {
                failObj.SetActive(true);
                sucessObj.SetActive(false);
                labFail.text = Config.ConfigString[115];
                rankingNumFail.SetNum(arenaController.bestRainging);
                pvpPointNumFail.SetNum(arenaController.gotPvpPoint);
                goldNumFail.SetNum(arenaController.gotGold);
            }
        }
        // Sharing is offered only in the Russian and Europe areas, and there only when the
        // selected controller reports non-zero diamonds and ShareManager allows sharing.
        // Everywhere else the button is hidden.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            bool hasDiamond = peakarenaController.enterPeakArena ? peakarenaController.gotDiamond != 0 : arenaController.gotDiamond != 0;
            Btn_Share.SetActive(hasDiamond && ShareManager.GetInstance().CanShare());
        }
        else
        {
            Btn_Share.SetActive(false);
        }

        base.Refresh();
    }

    public void OnChangeScene()
    {
        battleController.ChangeScene();
    }

    /// <summary>
    /// Going back leaves the result screen through the battle controller's scene change.
    /// </summary>
    public override void ReturnBack()
    {
        OnChangeScene();
    }

    public void Share()
    {
        int sharenumber = (int)AccountControl.Channel;
        // The best ranking is shared as a string, taken from whichever controller the peak arena
        // flag selects.
        string ranking = peakarenaController.enterPeakArena ? peakarenaController.bestRainging.ToString() : arenaController.bestRainging.ToString();
        ShareManager.GetInstance().Share_ArenaFight(AccountControl.Channel, ranking);
    }
}
