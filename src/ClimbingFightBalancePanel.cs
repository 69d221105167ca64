/*
 * Shows the outcome of a tower fight. Init builds a pooled reward list under the grid. Refresh
 * reads the ClimbingController's fightResult to switch the win or lose object, show the stars and
 * fill the reward items. ReturnBack hands control to BattleController to change scene. Init has to
 * run before Refresh, because the pool is only set up there.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 爬塔战斗结算
/// </summary>
public class ClimbingFightBalancePanel : BasePanel
{
    public GameObject winObj;
    public GameObject loseObj;
    public UILabel labStars;
    public UIGrid grid;
    UIItemListPool rewardPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        rewardPool.Init(Config.ClimbingRewardItem, 0, grid.gameObject);
        yield break;
    }

    public override void Refresh()
    {
        ClimbingController climbingController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        ClimbingFightResult result = climbingController.fightResult;
        winObj.SetActive(result.isWin);
        loseObj.SetActive(!result.isWin);
        labStars.text = result.stars.ToString();
        // Each reward entry is passed to its pooled item through the SetItemValue method named
        // here.
        rewardPool.Refresh(result.rewardList, "SetItemValue");
    }

    public override void ReturnBack()
    {
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        battleController.ChangeScene();
    }
}
