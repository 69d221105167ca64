/*
 * Confirmation popup for leaving a running battle. Exit records a loss by giving up, marks a
 * surrender for the peak arena, then resumes and ends the battle; Back only resumes it. Both
 * destroy the popup and clear FightPanel.IsShowExitFight.
 */
using UnityEngine;
public class ExitFightTips : MonoBehaviour {
    static ExitFightTips instance;
    // Use this for initialization
    void Start () {
        instance = this;
    }
	
	// Update is called once per frame
	void Update () {
        // Checked every frame so the battle controller can dismiss the popup through this flag.
        if (battleController.isNeedDestoryExitTip)
        {
            DestorySelf();
        }
	}

    public static ExitFightTips GetInstance()
    {
        return instance;
    }
    public void Exit()
    {
        battleController.IsWin = false;
        battleController.isGiveUp = true;
        peakarenaController.issurrender = true;
        battleController.ContinueBattle(); 
        battleController.EndBattle();
        NGUITools.Destroy(gameObject);

        FightPanel.IsShowExitFight = false;
    }

    public void Back()
    {
        FightPanel.IsShowExitFight = false;
        NGUITools.Destroy(gameObject);
        battleController.ContinueBattle();
    }
    PeakArenaController peakarenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController; }
    }
    /// <summary>
    /// Both controllers are looked up on each access.
    /// </summary>
    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public void DestorySelf()
    {
        FightPanel.IsShowExitFight = false;
        NGUITools.Destroy(gameObject);
    }

}
