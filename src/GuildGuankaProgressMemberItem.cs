/*
 * Row in the member damage ranking. It shows the stored zero-based rank plus one, the name, the
 * damage, and the position name GuildPlayer gives for the member's guild position.
 */
using UnityEngine;

/// <summary>
/// 军团副本公会成员伤害排行项
/// </summary>
public class GuildGuankaProgressMemberItem : MonoBehaviour, IItemValue
{
    public UILabel label_rank;
    public UILabel label_name;
    public UILabel label_damage;
    public UILabel label_pos;
    GuildProgressMemberData data;

    public void SetItemValue(object item)
    {
        data = (GuildProgressMemberData)item;
        label_rank.text = (data.rank + 1).ToString();
        label_name.text = data.Name;
        label_damage.text = data.Damage.ToString();
        label_pos.text = GuildPlayer.GetPosNameByPos((int)data.pos);
    }

    public object GetItemValue()
    {
        return data;
    }
}
