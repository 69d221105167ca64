/*
 * Shows the outcome of an awaken-challenge battle from the AwakenChallenge handler: win or loss
 * text, the stage reached and, only on a win, the reward items by name. Show resets IsEnd, so the
 * first back press after it tells the battle controller to change scene. Later presses do nothing
 * until the panel is shown again.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 觉醒挑战结算界面 (Config.AwakenChallengeBalancePanel)：胜负、到达的关卡与奖励的道具
/// </summary>
public class AwakenChallengeBalancePanel : BasePanel
{
    public UILabel labResult;
    public UILabel labStage;
    public UILabel labReward;
    private bool IsEnd;

    private WarShipAwakenChallengeController awakenChallengeController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AwakenChallenge) as WarShipAwakenChallengeController; }
    }

    public override IEnumerator Show()
    {
        IsEnd = false;
        PlayerTitle.GetInstance().HidePlayerTitle();
        yield break;
    }

    public override void Refresh()
    {
        // The config string shown is chosen by the handler's win flag.
        labResult.text = Config.ConfigString[awakenChallengeController.FightResultWin ? 114 : 115];
        labStage.text = awakenChallengeController.CurStage.ToString();
        List<string> rewards = new List<string>();
        if (awakenChallengeController.FightResultWin)
        {
            foreach (RewardData data in awakenChallengeController.rewardList)
            {
                BackpackInfo info = ItemPool.GetBackPackInfo(data.rewardId);
                // An item missing from the item table shows its id instead, as in "1005 x3".
                rewards.Add((info != null ? info.name : data.rewardId.ToString()) + " x" + data.rewardCount);
            }
        }
        labReward.text = string.Join(" ", rewards.ToArray());
    }

    public override void ReturnBack()
    {
        if (!IsEnd)
        {
            IsEnd = true;
            (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController).ChangeScene();
        }
    }
}
