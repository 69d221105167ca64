/*
 * Battle result panel for the guild dungeon. It sums the damage done to each enemy ship from its
 * hp before and after the fight and shows the kill reward, if there is one. On return it asks the
 * battle controller to change scene, once.
 */
using UnityEngine;

/// <summary>
/// 军团副本战斗结算：本次对敌舰造成的伤害和获得的奖励
/// </summary>
public class GuildGuankaEndPanel : BasePanel
{
    public UILabel label_damage;
    public UILabel label_reward;
    bool isEnd;

    GuildGuankaController guildGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }

    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public override void Refresh()
    {
        int damage = 0;
        foreach (GuildGuankaShip ship in guildGuankaController.EnemyShipList)
        {
            damage += ship.GetDamageHp();
        }
        label_damage.text = damage.ToString();
        RewardData reward = guildGuankaController.KillReward;
        label_reward.text = reward != null ? reward.GetRewardNameWithColor() + "x" + reward.rewardCount : string.Empty;
    }

    /// <summary>
    /// 返回军团副本
    /// </summary>
    public override void ReturnBack()
    {
        // isEnd stops repeated presses from changing scene twice; nothing in this class resets it.
        if (!isEnd)
        {
            isEnd = true;
            battleController.ChangeScene();
        }
    }
}
