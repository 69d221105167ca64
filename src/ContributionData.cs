/// <summary>
/// 公会贡献（某种货币的今日贡献次数）
/// </summary>
public class ContributionData
{
    public Currency currency = new Currency();
    public int times;

    public void SetTimes(int tTimes)
    {
        times = tTimes;
        // Looks up the cost of this contribution number for the currency; with no matching row the
        // cost becomes 0, which ContributionItem treats as none left.
        ContributionInfo info = GuildPool.GetConInfo((int)currency.type, times);
        currency.restAmount = info != null ? info.cost : 0;
    }
}
