/*
 * The main awaken-challenge panel. Each Show asks the AwakenChallenge handler for all challenge
 * data, and Refresh prints the current stage, remaining tries and enemy ship names. The fight
 * button starts a battle in AwakenChallenge mode. The exchange button opens the embedded exchange
 * shop, and Refresh keeps that shop updated while it is open.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 觉醒挑战界面 (Config.AwakenChallengePanel)：当前关卡、剩余次数、敌方舰队，挑战与兑换商店
/// </summary>
public class AwakenChallengePanel : BasePanel
{
    public UILabel labStage;
    public UILabel labTimes;
    public UILabel labEnemy;
    public AwakenChallengeExchangePanel exchangePanel;

    private WarShipAwakenChallengeController awakenChallengeController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AwakenChallenge) as WarShipAwakenChallengeController; }
    }

    public override IEnumerator Init()
    {
        // The exchange sub-panel is initialised once here and starts hidden.
        exchangePanel.Init();
        exchangePanel.gameObject.SetActive(false);
        yield return StartCoroutine(base.Init());
    }

    public override IEnumerator Show()
    {
        // Show only sends the request; the labels are filled in by Refresh.
        awakenChallengeController.ApplyAllAwakenChallengeData();
        yield break;
    }

    public override void Refresh()
    {
        labStage.text = awakenChallengeController.CurStage.ToString();
        labTimes.text = awakenChallengeController.RemainTimes.ToString();
        List<string> names = new List<string>();
        foreach (AbsWarship ship in awakenChallengeController.GetCurrentFightEnemyShipList())
        {
            names.Add(ship.GetWarshipInfo().chineseName);
        }
        labEnemy.text = string.Join(" ", names.ToArray());
        if (exchangePanel.gameObject.activeSelf)
        {
            exchangePanel.Refresh();
        }
    }

    /// <summary>
    /// 挑战当前关卡：次数用完时提示
    /// </summary>
    public void OnFight()
    {
        // With zero tries left, tip 24003 is shown and nothing else happens; an empty enemy list
        // stops without a tip.
        if (awakenChallengeController.RemainTimes == 0)
        {
            TipManager.GetInstance().ShowTip(24003);
            return;
        }
        if (awakenChallengeController.GetCurrentFightEnemyShipList().Count == 0)
        {
            return;
        }
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        // The mode is set before StartBattle so the battle starts as an awaken challenge.
        battleController.battleMode = BattleMode.AwakenChallenge;
        battleController.StartBattle();
    }

    public void OnExchange()
    {
        exchangePanel.gameObject.SetActive(true);
        // The shop is made visible first and then asked to request its goods.
        exchangePanel.RequestShopItemData();
    }
}
