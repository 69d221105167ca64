/*
 * Pause menu for a battle. Start stores it as the static instance. Exit records a loss, resumes
 * and then ends the battle, while Back only resumes; DestorySelf closes without resuming. All
 * three destroy the menu and clear FightPanel.IsShowPauseFight.
 */
using UnityEngine;

/// <summary>
/// 暂停战斗游戏，暂停菜单
/// </summary>
public class PauseFightTips : MonoBehaviour
{
    private static PauseFightTips instance;

    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public static PauseFightTips GetInstance ()
    {
        return instance;
    }
    void Start ()
    {
        instance = this;
    }

    public void Exit()
    {
        battleController.IsWin = false;
        battleController.ContinueBattle();
        battleController.EndBattle();
        NGUITools.Destroy(this.gameObject);
        FightPanel.IsShowPauseFight = false;
    }

    public void Back()
    {
        FightPanel.IsShowPauseFight = false;
        NGUITools.Destroy(this.gameObject);
        battleController.ContinueBattle();
    }

    public void DestorySelf()
    {
        FightPanel.IsShowPauseFight = false;
        NGUITools.Destroy(this.gameObject);
    }

}
