/*
 * Row in the guild list showing a guild's rank, name, level, president, members as now/max, combat
 * and introduction. A null item hides the row. The applied marker follows the Applied state, and
 * the nation icon appears only when the guild has a nation. Join sends this row's guild id.
 */
using UnityEngine;

/// <summary>
/// 公会列表中的公会
/// </summary>
public class GuildItem : MonoBehaviour, IItemValue
{
    public UILabel label_rank;
    public UILabel label_name;
    public UILabel label_lv;
    public UILabel label_president;
    public UILabel label_number;
    public UILabel label_combat;
    public UILabel label_introduction;
    public UIIcon nationIcon;
    public GameObject appliedObj;
    Guild guild;

    public void SetItemValue(object item)
    {
        guild = item as Guild;
        // Rows beyond the data are hidden. Returning before the labels are set leaves their old
        // text in place.
        gameObject.SetActive(guild != null);
        if (guild == null)
        {
            return;
        }
        label_rank.text = guild.Rank.ToString();
        label_name.text = guild.Name;
        label_lv.text = guild.Level.ToString();
        label_president.text = guild.PresidentName;
        label_number.text = guild.NowNumber + "/" + guild.MaxNumber;
        label_combat.text = guild.Combat.ToString();
        label_introduction.text = guild.Introduction;
        appliedObj.SetActive(guild.State == GuildState.Applied);
        nationIcon.gameObject.SetActive(guild.nation != null);
        if (guild.nation != null)
        {
            nationIcon.SetIcon<NationInfo>(guild.nation);
        }
    }

    public object GetItemValue()
    {
        return guild;
    }

    /// <summary>
    /// 申请加入
    /// </summary>
    public void Join()
    {
        GuildAction.GetInstance().JoinGuild(guild.id);
    }
}
