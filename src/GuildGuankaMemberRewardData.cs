/// <summary>
/// 军团副本成员领奖记录
/// </summary>
public class GuildGuankaMemberRewardData : System.IComparable
{
    public string name;
    public RewardData rewardData;
    public string time;
    public bool IsKiller;

    //击杀者排在最前
    public int CompareTo(object obj)
    {
        GuildGuankaMemberRewardData data = (GuildGuankaMemberRewardData)obj;
        if (IsKiller != data.IsKiller)
        {
            return IsKiller ? -1 : 1;
        }
        // Non-killers, and two killers, are ordered by their time strings with string.Compare, so
        // order follows the text of time, not a parsed value.
        return string.Compare(time, data.time);
    }
}
