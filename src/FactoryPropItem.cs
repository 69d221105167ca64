/*
 * Shows one fight reward with its icon, name, count and a fixed frame sprite.
 */
using UnityEngine;

public class FactoryPropItem : MonoBehaviour, IItemValue
{
    public UIIcon itemIcon;
    public UILabel labName;
    public UILabel labCount;
    public UISprite sprite;

    private RewardData rewardData;

    public void SetItemValue(object item)
    {
        rewardData = (RewardData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return rewardData;
    }

    public void Refresh()
    {
        // Expects the reward info to be a BackpackInfo.
        itemIcon.SetIcon((BackpackInfo)rewardData.GetRewardInfo());
        labName.text = rewardData.rewardName;
        // A zero count leaves the label empty, and a count of 5 shows x5.
        labCount.text = rewardData.rewardCount == 0 ? string.Empty : "x" + rewardData.rewardCount;
        sprite.spriteName = "jianzhang_kuang_1";
    }
}
