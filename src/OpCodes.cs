/// <summary>
/// BackpackAction's message ids (1400-1499): a request and its reply share the id; Backpack is the pushed item list.
/// </summary>
public enum OpCodes : ushort
{
    UseProp = 1401,
    ComposeProp = 1402,
    PropSale = 1403,
    SellEquip = 1404,
    AddProp = 1405,
    SpeedUpCard = 1406,
    BatchUseProp = 1407,
    BuyLevelUpExpItems = 1408,
    Backpack = 1410,
}
