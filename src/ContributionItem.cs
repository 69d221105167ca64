/*
 * Binds one contribution button to a ContributionData through SetItemValue and shows its next cost
 * and its count. OnClick checks its conditions in order: a cost must remain, and the player must
 * hold enough diamonds or gold for that cost. Only when both hold does it send the contribution
 * for the guild controller's current tech.
 */
using UnityEngine;

/// <summary>
/// 公会贡献项：一种货币今日下一次贡献的花费，点击向当前选中的科技贡献
/// </summary>
public class ContributionItem : MonoBehaviour, IItemValue
{
    ContributionData data;
    public UILabel label_cost;
    public UILabel label_times;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public void SetItemValue(object item)
    {
        data = (ContributionData)item;
        label_cost.text = data.currency.restAmount.ToString();
        label_times.text = data.times.ToString();
    }

    public object GetItemValue()
    {
        return data;
    }

    public void OnClick()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        bool isDim = data.currency.type == Currency.CURRENCY_TYPE.DIAMOND;
        // A cost of 0 comes from ContributionData.SetTimes finding no table row for the next
        // contribution.
        if (data.currency.restAmount == 0)
        {
            //今日贡献次数已用完
            TipManager.GetInstance().ShowTip(24003);
        }
        else if (isDim ? player.Diamond < data.currency.restAmount : player.gold < data.currency.restAmount)
        {
            // The tip shown depends on which currency is short.
            TipManager.GetInstance().ShowTip(isDim ? (ushort)3 : (ushort)4);
        }
        else
        {
            // The tech id is narrowed to short and the currency type to byte; the last byte is 1
            // for diamond and 0 for gold.
            GuildAction.GetInstance().SendContribution((short)guildController.CurTecData.InfoId, (byte)data.currency.type, (byte)(isDim ? 1 : 0));
        }
    }
}
