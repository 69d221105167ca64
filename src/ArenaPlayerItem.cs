/*
 * Shows one rival from an ArenaPlayerInfo and sends the row's fleet-view and challenge buttons to
 * either the arena or the peak-arena controller. SetItemValue stores the info that GetItemValue
 * returns and both button handlers read, so it must run before either button is used. The target
 * controller depends on the peak controller's enterPeakArena flag at the moment of the click.
 */
using UnityEngine;

/// <summary>
/// 竞技场/巅峰对决的可挑战对手
/// </summary>
public class ArenaPlayerItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UILabel label_name;
    public UILabel label_level;
    public UILabel label_rank;
    public UILabel label_fightPower;
    ArenaPlayerInfo info;

    public void SetItemValue(object item)
    {
        info = item as ArenaPlayerInfo;
        // A null or wrongly typed item hides the row and leaves the labels as they were.
        gameObject.SetActive(info != null);
        if (info != null)
        {
            // The path is the player icon folder plus "icon" and the byte; for example, icon 3
            // gives PlayerIconPath + "icon3".
            icon.SetIcon(Config.PlayerIconPath + "icon" + info.playerIcon, -1, -1, -1, -1, -1);
            label_name.text = info.playerName;
            label_level.text = info.playerLevel.ToString();
            label_rank.text = info.playerRanking.ToString();
            label_fightPower.text = info.playerFightPower.ToString();
        }
    }

    public object GetItemValue()
    {
        return info;
    }

    /// <summary>
    /// 查看对手舰队（竞技场按名次，巅峰对决按玩家id）
    /// </summary>
    public void CheckFleet()
    {
        PeakArenaController peak = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
        if (peak.enterPeakArena)
        {
            peak.ApplyCheckEnemyFleet(info.playerId);
        }
        else
        {
            ArenaController arena = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
            arena.ApplyCheckEnemyFleet(info.playerRanking);
        }
    }

    public void Challenge()
    {
        PeakArenaController peak = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
        if (peak.enterPeakArena)
        {
            // Both controllers get the same ranking and id pair; only the receiving controller
            // differs.
            peak.ApplyChallenge(info.playerRanking, info.playerId);
        }
        else
        {
            ArenaController arena = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
            arena.ApplyChallenge(info.playerRanking, info.playerId);
        }
    }
}
