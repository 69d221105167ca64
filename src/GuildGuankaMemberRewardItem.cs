/*
 * List row for one member reward record: name, reward name in colour with count, time, and a
 * marker object shown only for the killer. GetItemValue hands back the same record.
 */
using UnityEngine;

/// <summary>
/// 军团副本成员领奖记录项（击杀者有标记）
/// </summary>
public class GuildGuankaMemberRewardItem : MonoBehaviour, IItemValue
{
    public UILabel label_name;
    public UILabel label_reward;
    public UILabel label_time;
    public GameObject killerObj;
    GuildGuankaMemberRewardData data;

    public void SetItemValue(object item)
    {
        data = (GuildGuankaMemberRewardData)item;
        label_name.text = data.name;
        label_reward.text = data.rewardData.GetRewardNameWithColor() + "x" + data.rewardData.rewardCount;
        label_time.text = data.time;
        killerObj.SetActive(data.IsKiller);
    }

    public object GetItemValue()
    {
        return data;
    }
}
