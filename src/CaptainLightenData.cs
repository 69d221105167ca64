/// <summary>
/// 船长招募位的点亮状态
/// </summary>
public class CaptainLightenData
{
    //LightenRecruitType
    public byte lightenTypeId;
    //1 为已点亮
    public byte lightenSign;

    /// <summary>
    /// Only a sign of exactly 1 counts as lit; 0 or any other value is unlit.
    /// </summary>
    public bool IsLighten
    {
        get { return lightenSign == 1; }
    }

    //招募价格：isDiamond 钻石否则金币，isTen 十连
    public Currency GetCurrency(bool isDiamond, bool isTen)
    {
        Currency currency = new Currency();
        SchoolHandler school = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        // The cost table index is lightenTypeId minus one, so type 1 reads index 0, and type 0
        // wraps to index 255 through the byte cast.
        CaptainRecruitCostData cost = school.GetCaptainRecruitCostData((byte)(lightenTypeId - 1));
        if (isDiamond)
        {
            currency.type = Currency.CURRENCY_TYPE.DIAMOND;
            // Without a cost row, restAmount keeps whatever new Currency() gave it.
            if (cost != null)
            {
                currency.restAmount = isTen ? cost.tenCostDiamond : cost.oneCostDiamond;
            }
        }
        else
        {
            // Gold has a single price, so isTen does not change it.
            currency.type = Currency.CURRENCY_TYPE.GOLD;
            if (cost != null)
            {
                currency.restAmount = cost.costGold;
            }
        }
        return currency;
    }
}
