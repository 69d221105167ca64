using UnityEngine;

/// <summary>
/// 宝箱说明的一行: the reward a box can give and its note
/// </summary>
public class BoxExplainItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labExplain;

    public void SetItem(BoxExplainInfo info)
    {
        RewardData data = new RewardData();
        data.rewardType = info.rewardType;
        data.rewardId = info.rewardId;
        data.rewardCount = info.rewardCount;
        icon.SetIcon<object>(data.GetRewardInfo());
        labName.text = data.GetRewardName() + " x" + info.rewardCount;
        labExplain.text = info.explain;
    }
}
