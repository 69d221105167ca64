/*
 * Shows one RewardData's icon, quality border, name and count; GetItemValue returns the same
 * object.
 */
using UnityEngine;

/// <summary>
/// 一项奖励 (RewardData): icon, name and count
/// </summary>
public class GoodsOrCurrencyItem : MonoBehaviour, IItemValue
{
    public UIIcon icon;
    public UISprite border;
    public UILabel labName;
    public UILabel labCount;

    private RewardData data;

    public void SetItemValue(object item)
    {
        // A direct cast, so an item that is not a RewardData throws InvalidCastException, and null
        // fails on the next line.
        data = (RewardData)item;
        icon.SetIcon<object>(data.GetRewardInfo());
        border.spriteName = data.GetQualityBorderSpriteName();
        labName.text = data.GetRewardName();
        labCount.text = "x" + data.rewardCount;
    }

    public object GetItemValue()
    {
        return data;
    }
}
