/*
 * Row in the guild progress ranking; a null item hides the row. A click stores the row as the
 * controller's current rank entry and asks the server for that guild's member progress by id. It
 * also opens the member view on the group, if the group exists.
 */
using UnityEngine;

/// <summary>
/// 军团副本公会进度排行项
/// </summary>
public class GuildGuankaRankItem : MonoBehaviour, IItemValue
{
    public UILabel label_rank;
    public UILabel label_name;
    public UILabel label_progress;
    GuildProgressRankData data;

    GuildGuankaController guildGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }

    public void SetItemValue(object item)
    {
        data = item as GuildProgressRankData;
        gameObject.SetActive(data != null);
        if (data != null)
        {
            // Rank is stored zero-based, so 0 is shown as 1.
            label_rank.text = (data.Rank + 1).ToString();
            label_name.text = data.Name;
            label_progress.text = data.Progress.ToString();
        }
    }

    public object GetItemValue()
    {
        return data;
    }

    /// <summary>
    /// 查看该公会成员进度
    /// </summary>
    public void OnClick()
    {
        guildGuankaController.CurRankData = data;
        GuildGuankaAction.GetInstance().ApplyCheckRank(data.id);
        if (GuildGuankaGroup.GetInstance() != null)
        {
            GuildGuankaGroup.GetInstance().ShowMemberProgress();
        }
    }
}
