/*
 * Shows how a cross-server fight ended: a win or loss graphic, the result text picked from the
 * config strings, and the player's current rank, all read from the war controller. The close
 * button and back both leave through the battle controller's scene change.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 跨服战战斗结算：胜负与当前排名
/// </summary>
public class CrossServerFightBalancePanel : BasePanel
{
    public GameObject sucessObj;
    public GameObject failObj;
    public UILabel labResult;
    public UILabel labRank;

    CrossServerWarController crossServerWarController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController; }
    }

    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public override void Refresh()
    {
        bool win = crossServerWarController.isPlayerWin;
        sucessObj.SetActive(win);
        failObj.SetActive(!win);
        labResult.text = Config.ConfigString[win ? 114 : 115];
        labRank.text = crossServerWarController.crossServerWarData.selfRank.ToString();
        // The base refresh runs only after this panel's own labels are set.
        base.Refresh();
    }

    public void OnChangeScene()
    {
        battleController.ChangeScene();
    }

    public override void ReturnBack()
    {
        // Back does not use the base behaviour. It changes scene the same way the button does.
        OnChangeScene();
    }
}
