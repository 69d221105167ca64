/*
 * Row in a cross-nation ranking showing rank, union name, player name and value; a rank of 0 or
 * less shows as a dash.
 */
using UnityEngine;

/// <summary>
/// 跨国联盟战排行项
/// </summary>
public class GuildWarRankItem : MonoBehaviour, IItemValue
{
    public UILabel labRank;
    public UILabel labUnionName;
    public UILabel labPlayerName;
    public UILabel labValue;
    CrossNationIslandRankData data;

    public void SetItemValue(object item)
    {
        data = item as CrossNationIslandRankData;
        labRank.text = data.rank > 0 ? data.rank.ToString() : "-";
        labUnionName.text = data.unionName;
        labPlayerName.text = data.playerName;
        labValue.text = data.value.ToString();
    }

    public object GetItemValue()
    {
        return data;
    }
}
