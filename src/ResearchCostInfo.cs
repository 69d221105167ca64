/// <summary>
/// One cost row holds the currency type, the amount needed and the amount held; isCurrencyEnough is
/// true when the amount held is at least the amount needed, equal amounts included.
/// </summary>
public class ResearchCostInfo
{
    public byte currencyType = 0;//对应Currency的Type
    public int needCurrencyNum = 0;
    public int nowCurrencyNum = 0;

    public bool isCurrencyEnough
    {
        get
        {
            if (needCurrencyNum <= nowCurrencyNum)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
