/*
 * Writes one "name xcount" line for a Currency, BackpackData or RewardData, using the coloured
 * name for rewards. Unlike CurrencyOrItem, it does not compare the count with what the player
 * owns. Any other object gives an empty name and " x0".
 */
using UnityEngine;

/// <summary>
/// 一项货币或道具: name and count as text
/// </summary>
public class CurrencyOrItemLabel : MonoBehaviour
{
    public UILabel label;

    /// <summary>Currency, BackpackData or RewardData</summary>
    public void SetItem(object obj)
    {
        string name = string.Empty;
        int count = 0;
        if (obj is Currency)
        {
            Currency currency = (Currency)obj;
            name = currency.ChineseName;
            count = currency.restAmount;
        }
        else if (obj is BackpackData)
        {
            BackpackData data = (BackpackData)obj;
            BackpackInfo info = data.GetInfo();
            name = info == null ? string.Empty : info.name;
            count = data.num;
        }
        else if (obj is RewardData)
        {
            RewardData data = (RewardData)obj;
            name = data.GetRewardNameWithColor();
            count = data.rewardCount;
        }
        label.text = name + " x" + count;
    }
}
