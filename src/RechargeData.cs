/// <summary>
/// Carries one payment request's fields to ISDK.Pay as strings, copied one-to-one from
/// FenvonexSDK.Pay in the same order. Price and level are strings, so this class neither parses nor
/// checks numbers.
/// </summary>
public class RechargeData
{

    public string channel;
    public string gameId;
    public string fenvonexAccount;
    public string uid;
    public string cpOrder;
    public string currencyType;
    /// <summary>
    /// Kept as text; any formatting is left to the caller and the SDK.
    /// </summary>
    public string price;
    public string productId;
    public string productName;
    public string productDes;
    public string productUnit;
    public string roleId;
    public string roleName;
    public string roleLv;
    public string logicId;
    public string logicName;
    public string extra;

    /// <summary>
    /// The parameter order must match the call in FenvonexSDK.Pay: all seventeen are strings, so a
    /// swap would still compile.
    /// </summary>
    public RechargeData(string channel, string gameId, string fenvonexAccount, string uid, string cpOrder, string currencyType, string price, string productId, string productName, string productDes, string productUnit, string roleId, string roleName, string roleLv, string logicId, string logicName, string extra)
    {
        this.channel = channel;
        this.gameId = gameId;
        this.fenvonexAccount = fenvonexAccount;
        this.uid = uid;
        this.cpOrder = cpOrder;
        this.currencyType = currencyType;
        this.price = price;
        this.productId = productId;
        this.productName = productName;
        this.productDes = productDes;
        this.productUnit = productUnit;
        this.roleId = roleId;
        this.roleName = roleName;
        this.roleLv = roleLv;
        this.logicId = logicId;
        this.logicName = logicName;
        this.extra = extra;
    }
}
