/*
 * Show only sends the ranking request and returns. Refresh writes the action's stored rank and
 * value and one line per player of rank, name and score, joined by newlines. Until a reply is
 * stored, the labels show the action's earlier values, or 0 and an empty list at first.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 充值排行面板 (Config.StoredValueRanking): 自己的名次和充值数, 以及各名次 (StoredValueRankingAction 收到的)
/// </summary>
public class StoredValueRankingPanel : BasePanel
{
    public UILabel selfRankLabel;
    public UILabel selfValueLabel;
    public UILabel rankListLabel;

    public override IEnumerator Show()
    {
        StoredValueRankingAction.f_instance.GetStoreValueRankingData();
        yield break;
    }

    public override void Refresh()
    {
        StoredValueRankingAction action = StoredValueRankingAction.f_instance;
        selfRankLabel.text = action.selfRank.ToString();
        selfValueLabel.text = action.selfValue.ToString();
        List<string> lines = new List<string>();
        foreach (LimitCaptainRankPlayer player in action.rankList)
            lines.Add(player.rank + " " + player.name + " " + player.score);
        rankListLabel.text = string.Join("\n", lines.ToArray());
    }
}
